/*
 * Holds a mud's composition as volume percentages of oil and brine, with salt fraction, rheology
 * temperature and links to a base oil and a brine fluid. From these and the owner's mud weight and
 * fluid type it derives brine specific gravity, solids content, average solids specific gravity,
 * specific heat capacity and thermal conductivity, each recomputed on read. _PropertyChanged drops
 * the cached brine expansion factor and raises notifications for the derived properties when an
 * input changes. The IMudData members pass the same data to the PVT calculations as fractions and
 * as densities scaled by 1000.
 */
using CalcLibrary.PVT;
using EFCore;
using SimulatorModel.Links;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;

namespace SimulatorModel
{
    [Table("MudDetails")]
    public class MudDetails : FluidDetail, IMudData
    {
        /// <summary>
        /// Ids passed with each measured property to GetMeasured and SetMeasured; oil, brine and
        /// solids content share one id.
        /// </summary>
        const long MudDetails_RheologyTemperature = 10000;
        const long MudDetails_OilContent = 24000;
        const long MudDetails_BrineContent = 24000;
        const long MudDetails_SaltFraction = 26000;
        const long MudDetails_SolidsContent = 24000;
        const long MudDetails_SpHeatCapacity = 20000;
        const long MudDetails_ThermalConductivity = 21000;

        /// <summary>
        /// Fluid group system ids, compared with FluidGroup._SystemId of the linked fluids and of
        /// the owner's fluid type.
        /// </summary>
        const long MudDrillingGroupId = 1000;
        const long CementGroupId = 2000;
        const long WaterBasedMudGroupId = 3000;
        const long OilBasedMudGroupId = 4000;
        const long ClearBrineGroupId = 7000;

        /// <summary>
        /// Brine system ids that select a built-in correlation; a brine with any other id leaves
        /// each calculation at its starting value.
        /// </summary>
        const long NaClId = 1000;
        const long KClId = 2000;
        const long CaCl2Id = 3000;
        const long CaBr2Id = 4000;

        static Expression<Func<MudDetails, Fluid>> baseOilProperty = (t) => t._BaseOil;
        static Expression<Func<MudDetails, Fluid>> brineProperty = (t) => t._Brine;

        public MudDetails()
        {
            BaseOilLink = new FluidWithinGroup<MudDetails>(this, baseOilProperty, OilBasedMudGroupId); 

            BrineLink = new FluidWithinGroup<MudDetails>(this, brineProperty, ClearBrineGroupId, WaterBasedMudGroupId);
        }

        static MudDetails()
        {
            // Registers MudDetails for seven type keys in the shared DetailsForType table; the
            // static constructor runs once, before the type is first used.
            DetailsForType.Add(2000L, typeof(MudDetails));
            DetailsForType.Add(1000L, typeof(MudDetails));
            DetailsForType.Add(3000L, typeof(MudDetails));
            DetailsForType.Add(4000L, typeof(MudDetails));
            DetailsForType.Add(5000L, typeof(MudDetails));
            DetailsForType.Add(6000L, typeof(MudDetails));
            DetailsForType.Add(7000L, typeof(MudDetails));
        }

        [Browsable(false)]
        public double _RheologyTemperature { get; set; }

        [NotMapped]
        public double RheologyTemperature
        {
            // The getter reads the stored value through GetMeasured; the setter hands the current
            // value, the new value and a store action to SetMeasured.
            get => GetMeasured(() => _RheologyTemperature, MudDetails_RheologyTemperature);
            set => SetMeasured(RheologyTemperature, value, (v) => _RheologyTemperature = v, MudDetails_RheologyTemperature);
        }

        [NotMapped]
        public EFLink<MudDetails, Fluid> BaseOilLink
        {
            get;
            set;
        }

        /// <summary>
        /// The mapped BaseOilId column reads and writes the link's Id, so the key and the loaded
        /// entity are kept in the link.
        /// </summary>
        [Column("BaseOilId")]
        public long? _BaseOilId
        {
            get => BaseOilLink.Id;
            set => BaseOilLink.Id = value;
        }

        public Fluid _BaseOil
        {
            get => BaseOilLink.Entity;
            // Loading goes through OnContextLoad, while user edits go through BaseOil, which
            // routes the change through SetValue.
            set => BaseOilLink.OnContextLoad(value);
        }

        [NotMapped, DisplayNameRes(typeof(Properties.Resources), "BaseOil")]
        public Fluid BaseOil
        {
            get => _BaseOil;
            set => SetValue(_BaseOil, value, (v) => _BaseOil = value);
        }

        [Browsable(false)]
        public double _OilContent { get; set; }

        [NotMapped, DisplayNameRes(typeof(Properties.Resources), "OilContent")]
        public double OilContent
        {
            get => GetMeasured(() => _OilContent, MudDetails_OilContent);
            set => SetMeasured(OilContent, value, (v) => _OilContent = v, MudDetails_OilContent);
        }

        #region Base Oil

        [Browsable(false)]
        public double _OilSpGr { get; set; }

        [NotMapped, DisplayNameRes(typeof(Properties.Resources), "BaseOilSpecificGravity")]
        public double OilSpGr
        {
            get => _OilSpGr;
            set => SetValue(OilSpGr, value, (v) => _OilSpGr = v);
        }

        #endregion

        #region Brine

        [NotMapped]
        public EFLink<MudDetails, Fluid> BrineLink
        {
            get;
            set;
        }

        public long? _BrineId
        {
            get => BrineLink.Id;
            set => BrineLink.Id = value;
        }

        [Browsable(false)]
        public Fluid _Brine
        {
            get => BrineLink.Entity;
            set => BrineLink.OnContextLoad(value);
        }

        [NotMapped]
        public Fluid Brine
        {
            get => _Brine;
            set => SetValue(_Brine, value, (v) => _Brine = value);
        }

        [Browsable(false)]
        public double _BrineContent { get; set; }
        [NotMapped, DisplayNameRes(typeof(Properties.Resources), "BrineContent")]
        public double BrineContent
        {
            get => GetMeasured(() => _BrineContent, MudDetails_BrineContent);
            set => SetMeasured(BrineContent, value, (v) => _BrineContent = v, MudDetails_BrineContent);
        }

        public double _SaltFraction { get; set; }

        [NotMapped, DisplayNameRes(typeof(Properties.Resources), "SaltContent")]
        public double SaltFraction
        {
            get => GetMeasured(() => _SaltFraction, MudDetails_SaltFraction);
            set => SetMeasured(SaltFraction, value, (v) => _SaltFraction = v, MudDetails_SaltFraction);
        }

        [Browsable(false)]
        public double _BrineSpGr
        {
            get
            {
                // A positive brine content with no brine fluid throws instead of falling back to
                // 1.0.
                if (BrineContent > 0)
                {
                    if (Brine == null)
                    {
                        throw new ApplicationException(Properties.Resources.TypeOfBrineIsReqired);
                    }
                }

                // Used when no brine is linked, or when a brine outside the water-based mud group
                // has none of the four correlation ids.
                double brineSPGr = 1.0000;
                if (Brine != null)
                {
                    // A water-based mud brine supplies its own specific gravity; other brines use
                    // a polynomial in _SaltFraction chosen by the brine's system id.
                    if (Brine.FluidGroup._SystemId == WaterBasedMudGroupId)
                    {
                        brineSPGr = Brine._SpecificGravity;
                    }
                    else
                    {
                        switch (Brine._SystemId)
                        {//NaCl,KCl,CaCl2, CaBr2
                            case NaClId:
                                // Example: NaCl at _SaltFraction 10 gives 1.000029 + 0.0707765 +
                                // 0.0015700 + 0.0001697 + 0.0000367, about 1.072582, returned as
                                // 1.0726.
                                brineSPGr = 1.000029 + 0.007077645 * _SaltFraction + 0.00001569988 * Math.Pow(_SaltFraction, 2) + 0.000000169733 * Math.Pow(_SaltFraction, 3) + 0.000000003672277 * Math.Pow(_SaltFraction, 4);
                                break;
                            case KClId:
                                brineSPGr = 1.000059 + 0.008220851 * _SaltFraction + 0.00002409702 * Math.Pow(_SaltFraction, 2) + 0.0000008752090 * Math.Pow(_SaltFraction, 3) - 0.00000001002201 * Math.Pow(_SaltFraction, 4);
                                break;
                            case CaCl2Id:
                                brineSPGr = 1.000009 + 0.006369465 * _SaltFraction + 0.00001152084 * Math.Pow(_SaltFraction, 2) + 0.0000003468397 * Math.Pow(_SaltFraction, 3);
                                break;
                            case CaBr2Id:
                                brineSPGr = 1.00000 + 0.00636833 * _SaltFraction - 0.0000888773 * Math.Pow(_SaltFraction, 2) + 0.00000479 * Math.Pow(_SaltFraction, 3) - 0.0000000787400 * Math.Pow(_SaltFraction, 4) + 0.00000000045300 * Math.Pow(_SaltFraction, 5);
                                break;
                        }
                    }
                }
                return Math.Round(brineSPGr, 4);
            }
        }

        [NotMapped, DisplayNameRes(typeof(Properties.Resources), "BrineSpecificGravity")]
        public double BrineSpGr => _BrineSpGr;

        [NotMapped, Browsable(false)]
        public double _SolidsContent => 100 - _OilContent - _BrineContent;

        [NotMapped, DisplayNameRes(typeof(Properties.Resources), "SolidsContent")]
        public double SolidsContent => GetMeasured(() => _SolidsContent, MudDetails_SolidsContent);

        [Browsable(false)]
        public double _AvgSolidsSpGr
        {
            get
            {
                // Mass balance solved for solids: mud weight / 1000 * 100 equals each percentage
                // times its specific gravity, summed. Example: weight 1500, 30 brine at 1.1, 20
                // oil at 0.8 give (150 - 33 - 16) / 50 = 2.02. Zero solids or no owner returns 0
                // before dividing.
                return _SolidsContent == 0 || Owner == null ? 0.0 : Math.Round(((Owner._MudWeight / 1000 * 100) - _BrineContent * _BrineSpGr - _OilContent * _OilSpGr) / _SolidsContent, 4);
            }
        }

        [NotMapped, DisplayNameRes(typeof(Properties.Resources), "AvgSolidsSpecificGravity")]
        public double AvgSolidsSpGr => _AvgSolidsSpGr;

        #endregion

        public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
        {
            // Cleared on every change so IMudData.BrineFactors looks the factor up again with the
            // current brine and specific gravity.
            brineFactor = null;
            base._PropertyChanged(aProperty);
            if (aProperty.PropertyName.Equals("Brine") ||
                aProperty.PropertyName.Equals("MudWeight") ||
                aProperty.PropertyName.Equals("BrineContent") ||
                aProperty.PropertyName.Equals("OilContent") ||
                aProperty.PropertyName.Equals("OilSpGr") ||
                aProperty.PropertyName.Equals("SaltFraction"))
            {
                // These derived properties have no setters, so a change to any of their inputs
                // raises them here, after base handling of the original change.
                base._PropertyChanged(new SkipItemChanged("SolidsContent"));
                base._PropertyChanged(new SkipItemChanged("AvgSolidsSpGr"));
                base._PropertyChanged(new SkipItemChanged("BrineSpGr"));
                base._PropertyChanged(new SkipItemChanged("SpHeatCapacity"));
                base._PropertyChanged(new SkipItemChanged("ThermalConductivity"));
            }
            if (aProperty.PropertyName.Equals("BaseOil") && _BaseOil != null)
            {
                // Choosing a base oil copies its specific gravity into OilSpGr through the public
                // setter; a later edit of OilSpGr replaces it.
                OilSpGr = _BaseOil.SpecificGravity;
            }
        }

        public static string[] AvailableMethods => CalcLibrary.Hydraulic.Calculator.Methods.Select(t => t.Name).ToArray();

        public double GetSpHeatCapacity()
        {
            // Mud weight divides every component fraction below, so zero or negative values are
            // rejected first.
            if (Owner._MudWeight <= 0)
            {
                throw new ApplicationException(string.Format(Properties.Resources.ValueOfGTh_F2, Properties.Resources.MudWeight, 0.0));
            }
            double brineContent = _BrineContent;
            double brineSpGr = _BrineSpGr;
            double oilContent = _OilContent;
            if (oilContent > 0 && _OilSpGr <= 0)
            {
                throw new ApplicationException(string.Format(Properties.Resources.ValueOfGTh_F2, Properties.Resources.BaseOilSpecificGravity, 0.0));
            }
            // Turns the oil volume percentage into a mass fraction on the same scale as the
            // balance in _AvgSolidsSpGr: 20 % oil at 0.8 in mud weight 1500 gives 20 * 0.8 / 150 =
            // 0.1067.
            oilContent = oilContent * _OilSpGr / (Owner._MudWeight / 10);
            double oilSpHeatCapacity = 0;
            // A base oil with a nonzero heat capacity is required only when oil is present.
            if (oilContent != 0)
            {
                if (_BaseOil == null)
                {
                    throw new ApplicationException(Properties.Resources.BaseOilRequired);
                }
                if (_BaseOil.SpecificHeatCapacity == 0)
                {
                    throw new ApplicationException(string.Format(Properties.Resources.NoDataOnSpHeatCapacity_F1, _BaseOil.Name));
                }
                oilSpHeatCapacity = _BaseOil._SpecificHeatCapacity;
            }

            double brineFraction = brineContent * brineSpGr / (Owner._MudWeight / 10);
            double brineSpHeatCapacity = 0;
            if (brineFraction != 0)
            {
                if (brineFraction != 0 && Brine == null)
                {
                    throw new ApplicationException(Properties.Resources.BrineTypeRequired);
                }
                // Clear brines use a correlation in salt fraction, or in brine specific gravity
                // for CaBr2, converted from BTU/lb·°F to J/kg·K; brines of other groups must carry
                // their own nonzero heat capacity.
                if (Brine.FluidGroup._SystemId == ClearBrineGroupId)
                {
                    double saltFraction = _SaltFraction;
                    switch (Brine._SystemId)
                    {//NaCl,KCl,CaCl2, CaBr2
                        case NaClId:
                            brineSpHeatCapacity = 2e-7 * Math.Pow(saltFraction, 3) + 0.0001 * Math.Pow(saltFraction, 2) - 0.0122 * saltFraction + 1.002;
                            break;
                        case KClId:
                            brineSpHeatCapacity = 0.00000002 * Math.Pow(saltFraction, 3) + 0.0001 * Math.Pow(saltFraction, 2) - 0.015 * saltFraction + 1.002;
                            break;
                        case CaCl2Id:
                            brineSpHeatCapacity = 0.0000003 * Math.Pow(saltFraction, 3) + 0.00004 * Math.Pow(saltFraction, 2) - 0.0123 * saltFraction + 1.0017;
                            break;
                        case CaBr2Id:
                            brineSpHeatCapacity = 0.9725 * Math.Pow(brineSpGr, 5) - 8.5128 * Math.Pow(brineSpGr, 4) + 29.177 * Math.Pow(brineSpGr, 3) - 48.351 * Math.Pow(brineSpGr, 2) + 37.718 * brineSpGr - 10.005;
                            break;
                    }
                    brineSpHeatCapacity = CalcLibrary.Converter.SpecificHeatCapacity.BtuPoundMassDegF_to_JuonesKilogramDegKelvin(brineSpHeatCapacity);
                }
                else
                {
                    if (Brine.SpecificHeatCapacity == 0)
                    {
                        throw new ApplicationException(string.Format(Properties.Resources.NoDataOnSpHeatCapacity_F1, Brine.Name));
                    }
                    brineSpHeatCapacity = Brine._SpecificHeatCapacity;
                }
            }

            double solidsFraction = _SolidsContent * _AvgSolidsSpGr / (Owner._MudWeight / 10);
            double avgSolidsSpHeatCapacity = 0;
            if (solidsFraction != 0)
            {
                // Solids take one fixed heat capacity whenever their mass fraction is nonzero.
                avgSolidsSpHeatCapacity = 456.3612;
            }
            // Mass-fraction-weighted sum of the oil, brine and solids heat capacities.
            return oilContent * oilSpHeatCapacity + brineFraction * brineSpHeatCapacity + solidsFraction * avgSolidsSpHeatCapacity;
        }

        [Browsable(false)]
        public double? _SpHeatCapacity => GetCalculated(GetSpHeatCapacity);

        [DisplayNameRes(typeof(Properties.Resources), "SpecificHeatCapacity")]
        public double? SpHeatCapacity => GetMeasured(_SpHeatCapacity, MudDetails_SpHeatCapacity);

        public double GetThermalConductivity()
        {
            double result = 0;

            // The fluid type's group decides where the base conductivity comes from, so it must be
            // set.
            if (Owner._FluidType == null)
            {
                throw new ApplicationException(Properties.Resources.FluidTypeRequired);
            }
            // Mud drilling fluids require a brine even when brine content is zero.
            if (Owner._FluidType.FluidGroup._SystemId == MudDrillingGroupId)
            {
                double saltFraction = _SaltFraction;
                double brineSpGr = _BrineSpGr;
                if (Brine == null)
                {
                    throw new ApplicationException(Properties.Resources.BrineTypeRequired);
                }
                if (Brine.FluidGroup._SystemId == ClearBrineGroupId)
                {
                    switch (Brine._SystemId)
                    {//NaCl,KCl,CaCl2, CaBr2
                        case NaClId:
                            result = 0.000000000000000002 * Math.Pow(saltFraction, 2) - 0.0005 * saltFraction + 0.3357;
                            break;
                        case KClId:
                            result = 0.0000002 * Math.Pow(saltFraction, 2) - 0.0006 * saltFraction + 0.336;
                            break;
                        case CaCl2Id:
                            result = 0.000002 * Math.Pow(saltFraction, 2) - 0.0004 * saltFraction + 0.3362;
                            break;
                        case CaBr2Id:
                            // As in the heat capacity, CaBr2 uses a polynomial in brine specific
                            // gravity instead of salt fraction.
                            result = 0.114 * Math.Pow(brineSpGr, 5) - 1.1992 * Math.Pow(brineSpGr, 4) + 4.8215 * Math.Pow(brineSpGr, 3) - 9.0183 * Math.Pow(brineSpGr, 2) + 7.3035 * brineSpGr - 0.9185;
                            break;
                    }
                }
                else
                {
                    result = Brine._ThermalConductivity;
                }
            }
            else if (Owner._FluidType.FluidGroup._SystemId == CementGroupId && _BaseOil != null)
            {
                result = _BaseOil._ThermalConductivity;
            }
            else
            {
                result = Owner._FluidType._ThermalConductivity;
            }
            // With no solids the base conductivity is returned as is; the mixing ratio below would
            // also be 1 at zero solids.
            if (_SolidsContent == 0)
            {
                return result;
            }
            // Example: base 0.6 and 50 % solids (phi 0.5) give 0.6 * (0.6 + 2.9) / (1.5 + 0.725),
            // about 0.944.
            double solidsFraction = _SolidsContent / 100;
            double typicalSolidsThermalConductivity = 1.45;
                                                           //FluidThermalConductivity x [ ( 2 x (1 - PhiOfSolids) x FluidThermalConductivity + (1 + 2 x PhiOfSolids) x SolidsThermalConductivity ) / (( 2 + PhiOfSolids) x FluidThermalConductivity + (1 - PhiOfSolids) x SolidsThermalConductivity) ]

            return result * ((2 * (1 - solidsFraction) * result + (1 + 2 * solidsFraction) * typicalSolidsThermalConductivity) /
                ((2 + solidsFraction) * result + (1 - solidsFraction) * typicalSolidsThermalConductivity));
        }

        [Browsable(false)]
        public double? _ThermalConductivity => GetCalculated(GetThermalConductivity);

        [DisplayNameRes(typeof(Properties.Resources), "ThermalConductivity")]
        public double? ThermalConductivity => GetMeasured(_ThermalConductivity, MudDetails_ThermalConductivity);

        #region IMudData

        #region Carrying Medium

        /// <summary>
        /// Rheology temperature serves as the PVT temperature, and pressure is a constant 1.
        /// </summary>
        double IMudData.Temperature => _RheologyTemperature;

        double IMudData.Pressure => 1;

        #region Oil

        /// <summary>
        /// Percentages become volume fractions, and specific gravities become densities by
        /// multiplying by 1000.
        /// </summary>
        double IMudData.OilVolumeFraction => _OilContent / 100;

        double IMudData.OilDensity => _OilSpGr * 1000;

        /// <summary>
        /// First expansion factor set of the base oil, or null when no base oil is linked.
        /// </summary>
        IFactors IMudData.OilFactors => _BaseOil?.ExpansionFactors.FirstOrDefault();

        #endregion

        #region Brine

        double IMudData.BrineVolumeFraction => _BrineContent / 100;

        double IMudData.BrineDensity => _BrineSpGr * 1000;

        FluidExpansionFactors brineFactor = null;
        IFactors IMudData.BrineFactors
        {
            get
            {
                // Picks the brine factor set whose specific gravity is closest to BrineSpGr and
                // keeps it until the next property change.
                if (brineFactor == null && Brine != null)
                {
                    brineFactor = Brine.ExpansionFactors.ClosestTo(t => t._SpecificGravity, BrineSpGr);
                }
                return brineFactor;
            }
        }

        #endregion

        #endregion

        #region Cuttings

        double IMudData.SolidsInitialDensity => _AvgSolidsSpGr * 1000; //kg/m3

        #endregion

        /// <summary>
        /// Fixed coefficients passed through CalcLibrary's unit converters; they do not depend on
        /// the mud's composition.
        /// </summary>
        double IMudData.ThermalExpansion => CalcLibrary.Converter.InverseTemperature.FahrenheitToCelcius(0.00000236686);

        double IMudData.PressureCompressibility => CalcLibrary.Converter.InversePressure.PSI_to_kPascal(-0.000000689465);
        /// <summary>
        /// Passes the owner's mud weight as stored.
        /// </summary>
        double IMudData.MudWeigth => Owner._MudWeight;

        #endregion
    }
}
