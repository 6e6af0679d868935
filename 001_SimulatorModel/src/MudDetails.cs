/*
 * Describes a drilling mud as oil, brine and solids volume percentages and turns them into derived
 * properties. Brine specific gravity comes from a salt-fraction polynomial or from the brine
 * fluid's own value. Solids content and average solids gravity are then back-solved from the
 * owner's mud weight. Specific heat capacity and thermal conductivity build on those values, and
 * the explicit IMudData members expose the same data as fractions and densities for PVT
 * calculations. _PropertyChanged ties it together: any change clears the cached brine expansion
 * factors, and a change to a composition input raises change notices for every derived property.
 */
using System;
using System.Linq;
using EFCore;
using CalcLibrary;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel;
using Extensions.Numeric;
using SimulatorModel.Links;
using CalcLibrary.Hydraulic;
using System.Linq.Expressions;
using CalcLibrary.PVT;
using EFCore.ValidationExt;

namespace SimulatorModel
{
	[Table("MudDetails")]
	public class MudDetails : FluidDetail, IMudData
	{
		/// <summary>
		/// Each link is bound to the backing property expression built in the static constructor
		/// and to an array of group ids; the brine link is given two ids.
		/// </summary>
		public MudDetails()
		{
			BaseOilLink = new FluidWithinGroup<MudDetails>(this, baseOilProperty, new long[] { 4000L });
			BrineLink = new FluidWithinGroup<MudDetails>(this, brineProperty, new long[] { 7000L, 3000L });
		}

		#region Fluid Base

		/// <summary>
		/// Runs before any instance constructor, so the property expressions the links need already
		/// exist; it also maps seven type keys in DetailsForType to this class.
		/// </summary>
		static MudDetails()
		{
			baseOilProperty = t => t._BaseOil;
			brineProperty = t => t._Brine;
			Type self = typeof(MudDetails);
			DetailsForType.Add(2000L, self);
			DetailsForType.Add(1000L, self);
			DetailsForType.Add(3000L, self);
			DetailsForType.Add(4000L, self);
			DetailsForType.Add(5000L, self);
			DetailsForType.Add(6000L, self);
			DetailsForType.Add(7000L, self);
		}

		/// <summary>
		/// Raw stored value; RheologyTemperature reads and writes it through the measure keyed
		/// 10000L, while IMudData.Temperature returns it as stored.
		/// </summary>
		[Browsable(false)]
		public double _RheologyTemperature { get; set; }

		[NotMapped]
		public double RheologyTemperature
		{
			get { return GetMeasured<double>(() => _RheologyTemperature, 10000L); }
			set { SetMeasured<double>(RheologyTemperature, value, v => _RheologyTemperature = v, 10000L); }
		}

		#endregion Fluid Base

		#region Base Oil

		private static Expression<Func<MudDetails, Fluid>> baseOilProperty;

		[NotMapped]
		public EFLink<MudDetails, Fluid> BaseOilLink { get; set; }

		[Column("BaseOilId")]
		public long? _BaseOilId { get { return BaseOilLink.Id; } set { BaseOilLink.Id = value; } }
		/// <summary>
		/// OnContextLoad hands a loaded entity straight to the link, while BaseOil wraps the same
		/// assignment in SetValue.
		/// </summary>
		public Fluid _BaseOil { get { return BaseOilLink.Entity; } set { BaseOilLink.OnContextLoad(value); } }

		[DisplayNameRes(typeof(Properties.Resources), "BaseOil")]
		[NotMapped]
		public Fluid BaseOil 
		{
			get { return _BaseOil; }
			set { SetValue<Fluid>(_BaseOil, value, v => _BaseOil = value); } 
		}

		[Browsable(false)]
		public double _OilContent { get; set; }
		[NotMapped]
		[DisplayNameRes(typeof(Properties.Resources), "OilContent")]
		public double OilContent 
		{
			get { return GetMeasured<double>(() => _OilContent, 24000L); }
			set { SetMeasured<double>(OilContent, value, v => _OilContent = v, 24000L); } 
		}

		/// <summary>
		/// Overwritten with the base oil's specific gravity whenever BaseOil changes and the new
		/// oil is not null; see _PropertyChanged.
		/// </summary>
		[Browsable(false)]
		public double _OilSpGr { get; set; }
		[NotMapped]
		[DisplayNameRes(typeof(Properties.Resources), "BaseOilSpecificGravity")]
		public double OilSpGr
		{
			get { return _OilSpGr; }
			set { SetValue<double>(OilSpGr, value, v => _OilSpGr = v); }
		}

		#endregion

		#region Brine
	
		[NotMapped]
		public EFLink<MudDetails, Fluid> BrineLink { get; set; }
		private static Expression<Func<MudDetails, Fluid>> brineProperty;

		public long? _BrineId { get { return BrineLink.Id; } set { BrineLink.Id = value; } }
		[Browsable(false)]
		public Fluid _Brine { get { return BrineLink.Entity; } set { BrineLink.OnContextLoad(value); } }
		[NotMapped]
		public Fluid Brine 
		{
			get { return _Brine; }
			set { SetValue<Fluid>(_Brine, value, v => _Brine = value); } 
		}

		[Browsable(false)]
		public double _BrineContent { get; set; }
		[NotMapped]
		[DisplayNameRes(typeof(Properties.Resources), "BrineContent")]
		public double BrineContent 
		{
			get { return GetMeasured<double>(() => _BrineContent, 24000L); }
			set { SetMeasured<double>(BrineContent, value, v => _BrineContent = v, 24000L); } 
		}

		/// <summary>
		/// The brine and heat capacity polynomials read this raw value; SaltFraction applies the
		/// measure keyed 26000L.
		/// </summary>
		public double _SaltFraction { get; set; }
		[NotMapped]
		[DisplayNameRes(typeof(Properties.Resources), "SaltContent")]
		public double SaltFraction 
		{
			get { return GetMeasured<double>(() => _SaltFraction, 26000L); }
			set { SetMeasured<double>(SaltFraction, value, v => _SaltFraction = v, 26000L); }
		}

		/// <summary>
		/// Uses the brine fluid's stored gravity when its group is 3000L, otherwise a salt-fraction
		/// polynomial chosen by the brine's system id; with no brine or an unmatched id the default
		/// 1.0 is kept. Throws when brine content is positive but no brine is chosen. Example for
		/// id 1000L with no salt: 1.000029 rounds to 1.0000.
		/// </summary>
		[Browsable(false)]
		public double _BrineSpGr 
		{ 
			get 
			{ 
				if (BrineContent > 0 && Brine == null)
				{
					throw new ApplicationException(Properties.Resources.TypeOfBrineIsReqired);
				}
				double res = 1.0; 
				if (Brine != null)
				{
					if (Brine.FluidGroup._SystemId == 3000L)
					{
						res = Brine._SpecificGravity;
					}
					else
					{
						switch (Brine._SystemId)
						{
							case 1000L:
								res = (1.000029 + 0.007077645 * _SaltFraction + 1.569988 * 0.00001 * Math.Pow(_SaltFraction, 2)
									+ 1.69733 * 0.0000001 * Math.Pow(_SaltFraction, 3) + 3.672277 * 0.000000001 * Math.Pow(_SaltFraction, 4));
								break;
							case 2000L:
								res = (1.000059 + 0.008220851 * _SaltFraction + 2.409702 * 0.00001 * Math.Pow(_SaltFraction, 2)
									+ 8.75209 * 0.0000001 * Math.Pow(_SaltFraction, 3) - 1.002201 * 0.00000001 * Math.Pow(_SaltFraction, 4));
								break;
							case 3000L:
								res = (1.000009 + 0.006369465 * _SaltFraction + 1.152084 * 0.00001 * Math.Pow(_SaltFraction, 2)
									+ 3.468397 * 0.0000001 * Math.Pow(_SaltFraction, 3));
								break;
							case 4000L:
								res = (1 + 0.00636833 * _SaltFraction - 0.0000888773 * Math.Pow(_SaltFraction, 2)
									+ 0.00000479 * Math.Pow(_SaltFraction, 3) - 0.00000007874 * Math.Pow(_SaltFraction, 4) + 0.000000000453 * Math.Pow(_SaltFraction, 5));
								break;
						}
					}
				}
				return Math.Round(res, 4); 
			} 
		}

		[NotMapped]
		[DisplayNameRes(typeof(Properties.Resources), "BrineSpecificGravity")]
		public double BrineSpGr
		{
			get { return _BrineSpGr; }
		}

		#endregion Brine

		#region Solids

		/// <summary>
		/// Solids take whatever volume oil and brine leave: oil 60 and brine 30 leave 10.
		/// </summary>
		[Browsable(false)]
		[NotMapped]
		public double _SolidsContent 
		{ 
			get { return 100 - _OilContent - _BrineContent; } 
		}
		[NotMapped]
		[DisplayNameRes(typeof(Properties.Resources), "SolidsContent")]
		public double SolidsContent 
		{
			get { return GetMeasured<double>(() => _SolidsContent, 24000L); } 
		}

		/// <summary>
		/// Solves the mass balance in the comment below for solids gravity. Example: mud weight
		/// 1200 gives 120; brine 30 at 1.2 removes 36 and oil 60 at 0.8 removes 48, so (120 - 36 -
		/// 48) / 10 = 3.6. Returns 0 when there are no solids or no owner, which also keeps the
		/// division away from zero.
		/// </summary>
		[Browsable(false)]
		public double _AvgSolidsSpGr 
		{ 
			get 
			{
				if (_SolidsContent == 0d || Owner == null)
					return 0;
				//(100 -BrineContent -OilContent)*_AvgSolidsSpGr/100 + BrineContent*BrineSG/100 + OilContent*OilSG/100 = FluidWeigth/1000
				return Math.Round((Owner._MudWeight / 1000.0 * 100 - _BrineContent * _BrineSpGr - _OilContent * _OilSpGr) / _SolidsContent, 4); 
			} 
		}

		[NotMapped]
		[DisplayNameRes(typeof(Properties.Resources), "AvgSolidsSpecificGravity")]
		public double AvgSolidsSpGr
		{
			get { return _AvgSolidsSpGr; }
		}

		#endregion Solids

		#region Propertyes

		/// <summary>
		/// Clears the cached brine factors on every change so BrineFactors looks them up again. A
		/// change to brine, mud weight, a content, oil gravity or salt raises notices for each
		/// value derived from them; a new non-null base oil copies its gravity into OilSpGr.
		/// </summary>
		public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
		{
			brineFactor = null;
			base._PropertyChanged(aProperty);
			if (aProperty.PropertyName.Equals("Brine") || aProperty.PropertyName.Equals("MudWeight")
			|| aProperty.PropertyName.Equals("BrineContent") || aProperty.PropertyName.Equals("OilContent")
			|| aProperty.PropertyName.Equals("OilSpGr") || aProperty.PropertyName.Equals("SaltFraction"))
			{
				base._PropertyChanged(new SkipItemChanged("SolidsContent"));
				base._PropertyChanged(new SkipItemChanged("AvgSolidsSpGr"));
				base._PropertyChanged(new SkipItemChanged("BrineSpGr"));
				base._PropertyChanged(new SkipItemChanged("SpHeatCapacity"));
				base._PropertyChanged(new SkipItemChanged("ThermalConductivity"));
			}
			if (aProperty.PropertyName.Equals("BaseOil"))
			{
				if (_BaseOil != null)
					OilSpGr = _BaseOil.SpecificGravity;
			}
		}

		/// <summary>
		/// Lists the names of the methods in Calculator.Methods, in that order.
		/// </summary>
		public static string[] AvailableMethods
		{
			get { return Calculator.Methods.Select(t => t.Name).ToArray(); }
		}

		#region Properties
		#region SpHeatCapacity

		/// <summary>
		/// Mixes component heat capacities weighted by mass fraction. Throws when mud weight is not
		/// positive, when oil is present without a positive gravity, or when a component with
		/// nonzero mass lacks the fluid or the heat capacity data it needs.
		/// </summary>
		public double GetSpHeatCapacity()
		{
			if (Owner._MudWeight <= 0)
				throw new ApplicationException(string.Format(Properties.Resources.ValueOfGTh_F2, Properties.Resources.MudWeight, 0d));
			
			double brineVol = _BrineContent;
			double brineSg = _BrineSpGr;
			double oilVol = _OilContent; 
			if (oilVol > 0 && _OilSpGr <= 0)
				throw new ApplicationException(string.Format(Properties.Resources.ValueOfGTh_F2, Properties.Resources.BaseOilSpecificGravity, 0d));

			// Volume percent times gravity over mud weight / 10 gives a mass fraction: oil 60 at
			// 0.8 in a 1200 mud gives 60 * 0.8 / 120 = 0.4.
			oilVol = oilVol * _OilSpGr / ((Owner._MudWeight) / 10.0);
			double oilCP = 0;
			if (oilVol != 0)
			{
				if (_BaseOil == null)
					throw new ApplicationException(Properties.Resources.BaseOilRequired);
				if (_BaseOil.SpecificHeatCapacity == 0)
					throw new ApplicationException(string.Format(Properties.Resources.NoDataOnSpHeatCapacity_F1, _BaseOil.Name));
				oilCP = _BaseOil._SpecificHeatCapacity;
			}
			double brineVolTemp = brineVol * brineSg / ((Owner._MudWeight) / 10.0);
			double brineCP = 0;
			if (brineVolTemp != 0)
			{
				if (brineVolTemp != 0 && Brine == null)
					throw new ApplicationException(Properties.Resources.BrineTypeRequired);
				// Group 7000L brines use correlations in BTU/lb °F that are then converted to J/kg
				// K: ids 1000L to 3000L by salt fraction, 4000L by brine gravity. An unmatched id
				// leaves 0.
				if (Brine.FluidGroup._SystemId == 7000L)
				{
					double saltF = _SaltFraction;
					switch (Brine._SystemId)
					{
						case 1000L:
							brineCP = 0.0000002 * Math.Pow(saltF, 3) + 0.0001 * Math.Pow(saltF, 2) - 0.0122 * saltF + 1.002;
							break;
						case 2000L:
							brineCP = 0.00000002 * Math.Pow(saltF, 3) + 0.0001 * Math.Pow(saltF, 2) - 0.015 * saltF + 1.002;
							break;
						case 3000L:
							brineCP = 0.0000003 * Math.Pow(saltF, 3) + 0.00004 * Math.Pow(saltF, 2) - 0.0123 * saltF + 1.0017;
							break;
						case 4000L:
							brineCP = 0.9725 * Math.Pow(brineSg, 5) - 8.5128 * Math.Pow(brineSg, 4) + 29.177 * Math.Pow(brineSg, 3) - 48.351 * Math.Pow(brineSg, 2) + 37.718 * brineSg - 10.005;
							break;
					}
					brineCP = Converter.SpecificHeatCapacity.BtuPoundMassDegF_to_JuonesKilogramDegKelvin(brineCP); 
				}
				else
				{
                    if (Brine.SpecificHeatCapacity == 0)
						throw new ApplicationException(string.Format(Properties.Resources.NoDataOnSpHeatCapacity_F1, Brine.Name));
					brineCP = Brine._SpecificHeatCapacity;
				}
			}
			double solidVol = _SolidsContent * _AvgSolidsSpGr / ((Owner._MudWeight) / 10.0);
			double solidsCP = 0;
			if (solidVol != 0)
			{
				// Solids use one fixed heat capacity whatever their gravity.
				solidsCP = 456.3612;
			}
			// Because solids gravity is back-solved from the same mud weight, the three mass
			// fractions sum to 1 whenever solids content is nonzero.
			return oilVol * oilCP + brineVolTemp * brineCP + solidVol * solidsCP;
		}

		[Browsable(false)]
		public double? _SpHeatCapacity { get { return GetCalculated<double>(() => GetSpHeatCapacity()); } }

		[DisplayNameRes(typeof(Properties.Resources), "SpecificHeatCapacity")]
		public double? SpHeatCapacity
		{
			get { return GetMeasured(_SpHeatCapacity, 20000L); }
		}

		#endregion SpHeatCapacity
		#region ThermalConductivity

		/// <summary>
		/// Picks the continuous-phase conductivity by the owner's fluid type group. 1000L uses the
		/// brine: a salt or gravity correlation for group 7000L brines, the stored value otherwise.
		/// 2000L uses the base oil when one is set, and anything else uses the fluid type's own
		/// value. Solids are then mixed in with the Maxwell form, using a fixed solids conductivity
		/// of 1.45.
		/// </summary>
		public double GetThermalConductivity()
		{
			double brineK = 0;
			if (Owner._FluidType == null)
				throw new ApplicationException(SimulatorModel.Properties.Resources.FluidTypeRequired);
			if (Owner._FluidType.FluidGroup._SystemId == 1000L)
			{
				double percSalt = _SaltFraction;
				double brineSg = _BrineSpGr;
				if (Brine == null)
					throw new ApplicationException(SimulatorModel.Properties.Resources.BrineTypeRequired);
                if(Brine.FluidGroup._SystemId == 7000L)
                {
                    switch (Brine._SystemId)
                    {
                        case 1000L:
                            brineK = 0.000000000000000002 * Math.Pow(percSalt, 2) - 0.0005 * percSalt + 0.3357;
                            break;
                        case 2000L:
                            brineK = 0.0000002 * Math.Pow(percSalt, 2) - 0.0006 * percSalt + 0.336;
                            break;
                        case 3000L:
                            brineK = 0.000002 * Math.Pow(percSalt, 2) - 0.0004 * percSalt + 0.3362;
                            break;
                        case 4000L:
                            brineK = 0.114 * Math.Pow(brineSg, 5) - 1.1992 * Math.Pow(brineSg, 4) + 4.8215 * Math.Pow(brineSg, 3) - 9.0183 * Math.Pow(brineSg, 2) + 7.3035 * brineSg - 0.9185;
                            break;
                    }
                }
                else
				{
					brineK = Brine._ThermalConductivity;
				}
			}
			else if (Owner._FluidType.FluidGroup._SystemId == 2000L && _BaseOil != null)
			{
				brineK = _BaseOil._ThermalConductivity;
			}
            else
            {
				brineK = Owner._FluidType._ThermalConductivity;
			}
			// Matches the formula at x = 0, which also gives the base value.
			if (_SolidsContent == 0)
				return brineK;
			// Example: base 0.6 and 10% solids give 0.6 * (1.08 + 1.74) / (1.26 + 1.305), about
			// 0.6596.
			double x = _SolidsContent / 100.0;
			double solidD = 1.45;
			return brineK * ((2 * (1 - x) * brineK + (1 + 2 * x) * solidD) / ((2 + x) * brineK + (1 - x) * solidD));
		}

		[Browsable(false)]
		public double? _ThermalConductivity { get { return GetCalculated<double>(() => GetThermalConductivity()); } }

		[DisplayNameRes(typeof(Properties.Resources), "ThermalConductivity")]
		public double? ThermalConductivity
		{
			get { return GetMeasured(_ThermalConductivity, 21000L); }
		}

		#endregion ThermalConductivity
		#region PVT Mud Data

		//IMudData

		double IMudData.Temperature
		{
			// The explicit IMudData members pass stored values: percentages become fractions by
			// dividing by 100, and gravities become densities by multiplying by 1000.
			get { return _RheologyTemperature; }
		}

		double IMudData.Pressure
		{
			// Pressure is reported as a constant 1.
			get { return 1; }
		}

		double IMudData.OilVolumeFraction
		{
			get { return _OilContent / 100; }
		}

		double IMudData.OilDensity
		{
			get { return _OilSpGr * 1000; }
		}

		IFactors IMudData.OilFactors
		{
			// Only the base oil's first expansion factor set is used; null when there is no base
			// oil.
			get { return _BaseOil == null ? null : _BaseOil.ExpansionFactors.FirstOrDefault(); }
		}

		double IMudData.BrineVolumeFraction
		{
			get { return _BrineContent / 100; }
		}

		double IMudData.BrineDensity
		{
			get { return _BrineSpGr * 1000; }
		}

		/// <summary>
		/// Cache for BrineFactors that _PropertyChanged clears; while Brine is null it stays null,
		/// and the lookup is tried again on the next read.
		/// </summary>
		FluidExpansionFactors brineFactor = null;
		IFactors IMudData.BrineFactors
		{
			get 
			{
				if (brineFactor == null && Brine != null)
				{
					// Picks the brine's expansion factor set whose specific gravity is nearest the
					// computed brine gravity.
					brineFactor = Brine.ExpansionFactors.ClosestTo(t => t._SpecificGravity, this.BrineSpGr);
				}
				return brineFactor; 
			}
		}

		double IMudData.SolidsInitialDensity
		{
			get { return _AvgSolidsSpGr * 1000; }
		}

		double IMudData.ThermalExpansion
		{
			// Fixed coefficients given per °F here and per psi below, converted through Converter
			// to per °C and per kPa.
			get { return Converter.InverseTemperature.FahrenheitToCelcius(2.36686E-06); }
		}

		double IMudData.PressureCompressibility
		{
			get { return Converter.InversePressure.PSI_to_kPascal(-6.89465E-07); }
		}

		double IMudData.MudWeigth
		{
			// Returns the owner's stored mud weight without any measure conversion.
			get { return Owner._MudWeight; }
		}

		#endregion PVT Mud Data

		#endregion Properties

		#endregion Propertyes
	}
}
