/*
 * Models downhole equipment items that each carry one pressure-loss converter, along with the
 * converter types that turn a flow rate into a pressure drop. An item owns its converter through a
 * single-child link, and FillNew gives each new item a check-point converter. A drill-string
 * variant ties items to a DrillString through the DrillStringId column. One converter works from a
 * table of flow-rate check points. Another computes the loss from a hydraulic diameter and a
 * length using the library's hydraulic calculator. Grid descriptions are re-announced when the
 * check points or the dimensions change.
 */
using EFCore;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;
using SimulatorModel.Properties;
using System.ComponentModel.DataAnnotations;
using CalcLibrary.Hydraulic;
using CalcLibrary;

namespace SimulatorModel
{
    /// <summary>
    /// Элемент, который может быть добавлен при компоновке ЭК, УБТ и БТ
    /// </summary>
    [DisplayNameRes(typeof(Resources), "DownholeEquipment")]
    public abstract class DownholeEquipment : CustomEFObject
    {
        public DownholeEquipment()
            : base()
        {
            // ownerSetter lets the single-child link set the converter's Owner back to this item
            // when a child is attached.
            this._Converter = new EFSingleChild<DownholeEquipment, CustomPressureLossConverter>(this, convertorProperty, ownerSetter, false);
        }

        #region Data

        [Browsable(false)]
        [MaxLength(450)]
        public string _Name { get; set; }
        /// <summary>
        /// Элемент, который может быть добавлен при компоновке ЭК, УБТ и БТ
        /// </summary>
        [NotMapped]
        [EFCore.ValidationExt.Required]
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                // SetValue receives the old value and a setter, so _Name is written through the
                // base class rather than assigned directly.
                SetValue(Name, value, v => _Name = v);
            }
        }


        /// <summary>
        /// Конвертор перепада давления
        /// </summary>
        [Browsable(false)]
        public EFSingleChild<DownholeEquipment, CustomPressureLossConverter> _Converter
        {
            get;
            private set;
        }

        /// <summary>
        /// Конвертор перепада давления
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "Converter")]
        [EFCore.ValidationExt.Required]
        public CustomPressureLossConverter Converter
        {
            get
            {
                // Reads the child through the single-child link; FillNew is what attaches the
                // default converter to a new item.
                return _Converter.Child;
            }
        }


        public override void FillNew()
        {
            // New items start with a CheckPointsConverter, so the required Converter property has
            // a value from the start.
            _Converter.AddChild(typeof(CheckPointsConverter), true);
        }

        #endregion




        #region Statics

        /// <summary>
        /// Property для метода GetConverter
        /// </summary>
        private static Expression<Func<DownholeEquipment, ICollection<CustomPressureLossConverter>>> convertorProperty = t => t._Converter;

        /// <summary>
        /// Used by the single-child link to point the converter's Owner at this item.
        /// </summary>
        private static Action<CustomPressureLossConverter, DownholeEquipment> ownerSetter = (t, v) => t.Owner = v;


        #endregion
    }

    /// <summary>
    /// Элемент, который может быть добавлен при компоновке ЭК, УБТ и БТ
    /// </summary>
    public class RefDownholeEquipment : DownholeEquipment
    {
        public RefDownholeEquipment()
            : base()
        {

        }
    }

    /// <summary>
    /// Элемент, который может быть добавлен при компоновке ЭК, УБТ и БТ
    /// </summary>
    public class DSDownholeEquipment : DownholeEquipment
    {
        public DSDownholeEquipment()
            : base()
        {
            // Links the item to a DrillString whose _DownholeEquipment list holds these children.
            this._Owner = new EFOwnership<DrillString, DSDownholeEquipment>(this, ownerProperty, childsListProperty);
        }

        #region Data

        /// <summary>
        /// идентификатор Owner
        /// </summary>
        [Browsable(false)]
        [Column("DrillStringId")]
        [Index("IX_DownholeEquipment_DrillStringId", 1, IsUnique = false)]
        public long? OwnerId
        {
            // Backed by the DrillStringId column with a non-unique index, because many items can
            // share one drill string.
            get
            {
                return this._Owner.OwnerId;
            }
            set
            {
                this._Owner.OwnerId = value;
            }
        }

        [NotMapped]
        [Browsable(false)]
        public EFOwnership<DrillString, DSDownholeEquipment> _Owner
        {
            get;
            private set;
        }

        /// <summary>
        /// Owner
        /// </summary>
        public DrillString Owner
        {
            get
            {
                return this._Owner.Owner;
            }
            set
            {
                this._Owner.Owner = value;
            }
        }

        #endregion




        #region Statics

        /// <summary>
        /// Property для метода GetOwner
        /// </summary>
        private static Expression<Func<DSDownholeEquipment, DrillString>> ownerProperty = t => t.Owner;


        /// <summary>
        /// Gives the ownership object the drill string's child list that holds this item.
        /// </summary>
        private static Func<DrillString, IList<DSDownholeEquipment>> childsListProperty = t => t._DownholeEquipment;

        #endregion
    }

    /// <summary>
    /// Перепад давления в инструменте -  базовый класс
    /// </summary>
    public class CustomPressureLossConverter : CustomEFObject
    {

        public CustomPressureLossConverter()
            : base()
        {
            // Ties the converter to a DownholeEquipment through that item's _Converter link.
            this._Owner = new EFOwnership<DownholeEquipment, CustomPressureLossConverter>(this, ownerProperty, childsListProperty);
        }

        #region Data

        /// <summary>
        /// идентификатор Owner
        /// </summary>
        public long? OwnerId
        {
            get
            {
                return this._Owner.OwnerId;
            }
            set
            {
                this._Owner.OwnerId = value;
            }
        }

        [NotMapped]
        [Browsable(false)]
        public EFOwnership<DownholeEquipment, CustomPressureLossConverter> _Owner
        {
            get;
            private set;
        }

        /// <summary>
        /// Owner
        /// </summary>
        public DownholeEquipment Owner
        {
            get
            {
                return this._Owner.Owner;
            }
            set
            {
                this._Owner.Owner = value;
            }
        }

        /// <summary>
        /// расчет перепада давления
        /// </summary>
        /// <param name="aFlowRate">расход (объемный) </param>
        /// <param name="aRheologyModel">реологическая модель</param>
        /// <param name="aMudWeight">плотность раствора</param>
        /// <param name="aFannReadings">показания вискозиметра</param>
        /// <returns>перепад давления</returns>
        public virtual double GetPressureLoss(double aFlowRate, string aRheologyModel, double aMudWeight, IRPMData aFannReadings)
        {
            // The base converter reports no loss; the check-point and hydraulic-diameter
            // converters override this.
            return 0;
        }

        /// <summary>
        /// для отображения в Grid
        /// </summary>
        public virtual string Description
        {
            get
            {
                // The base converter has no text to show in a grid.
                return String.Empty;
            }
        }


        #endregion




        #region Statics

        /// <summary>
        /// Property для метода GetOwner
        /// </summary>
        private static Expression<Func<CustomPressureLossConverter, DownholeEquipment>> ownerProperty = t => t.Owner;


        /// <summary>
        /// The _Converter single-child link serves as an IList here and as an ICollection in
        /// DownholeEquipment's own expression.
        /// </summary>
        private static Func<DownholeEquipment, IList<CustomPressureLossConverter>> childsListProperty = t => t._Converter;

        #endregion
    }

    /// <summary>
    /// Перепад давления по контрольным точкам
    /// </summary>
    [Table("CheckPointsConverters")]
    [DisplayNameRes(typeof(Resources), "CheckPoints")]
    public class CheckPointsConverter : CustomPressureLossConverter
    {
        public CheckPointsConverter()
            : base()
        {
            // Creates the check point list; ownerSetter assigns each added point's Owner to this
            // converter.
            this._CheckPoints = new EFList<CheckPointsConverter, FlowRateCheckPoint>(this, childsProperty, ownerSetter);
            // Any change to the list raises a Description change, so the grid text follows the
            // table.
            _CheckPoints.ListChanged += _CheckPoints_ListChanged;
        }

        void _CheckPoints_ListChanged(object sender, ListChangedEventArgs e)
        {
            _PropertyChanged("Description");
        }

        #region Data

        /// <summary>
        /// Стандартные перепады для данного диаметра
        /// </summary>
        [Browsable(false)]
        public EFList<CheckPointsConverter, FlowRateCheckPoint> _CheckPoints
        {
            get;
            private set;
        }
        /// <summary>
        /// Стандартные перепады для данного диаметра
        /// </summary>
        [NotMapped]
       [DisplayNameRes(typeof(Resources), "CheckPoints")]
        [EFCore.ListIsEmpty]
        public EFList<CheckPointsConverter, FlowRateCheckPoint> CheckPoints
        {
            get
            {
                // Calls LoadData before returning the list, so reads through CheckPoints see
                // stored points, while reads of _CheckPoints alone do not load them.
                this._CheckPoints.LoadData();
                return _CheckPoints;
            }
        }

        /// <summary>
        /// для отображения в Grid
        /// </summary>
        [DisplayNameRes(typeof(Resources), "Description")]
        public override string Description
        {
            get
            {
                // With no points, the text is the resource message that names CheckPoints;
                // otherwise each point's text is joined with "; ", so two points A and B give "A;
                // B".
                if (CheckPoints.Count == 0)
                {
                    return string.Format(EFCore.Properties.Resources.ValuesAreNotSpecified_F1, Resources.CheckPoints);
                }
                else
                {
                    List<string> lPoints = new List<string>();
                    CheckPoints.ForEach(t => lPoints.Add(t.ToString()));
                    return string.Join("; ", lPoints);
                }
            }
        }


        #endregion

        public override double GetPressureLoss(double aFlowRate, string aRheologyModel, double aMudWeight, IRPMData aFannReadings)
        {
            // A flow of zero or less gives zero loss without consulting the table.
            if (aFlowRate <= 0)
                return 0;

            // Passes the points to GetIntermediate with stored _FlowRate as the key and
            // _PressureLoss as the value, using raw fields rather than the unit-converted
            // properties; rheology, mud weight and Fann readings play no part.
            double lResult = CoreExtensions.GetIntermediate(CheckPoints, t => t._FlowRate, t => t._PressureLoss, aFlowRate);

            // A negative result from GetIntermediate is clamped to zero.
            return Math.Max(0, lResult);
        }

        #region Statics

        /// <summary>
        /// Property для метода GetChilds
        /// </summary>
        private static Expression<Func<CheckPointsConverter, ICollection<FlowRateCheckPoint>>> childsProperty = t => t._CheckPoints;

        /// <summary>
        /// Property для метода GetChilds
        /// </summary>
        private static Action<FlowRateCheckPoint, CheckPointsConverter> ownerSetter = (t, v) => t.Owner = v;


        #endregion
    }

    /// <summary>
    /// Точка перепада давления на УБТ
    /// </summary>
    [DisplayNameRes(typeof(Resources), "CheckPoint")]
    public class FlowRateCheckPoint : CustomEFObject, IComparable<FlowRateCheckPoint>
    {

        public FlowRateCheckPoint()
            : base()
        {
            this._Owner = new EFOwnership<CheckPointsConverter, FlowRateCheckPoint>(this, ownerProperty, childsListProperty);
        }


        #region Data

        /// <summary>
        /// идентификатор Owner
        /// </summary>
        public long? OwnerId
        {
            get
            {
                return this._Owner.OwnerId;
            }
            set
            {
                this._Owner.OwnerId = value;
            }
        }

        [NotMapped]
        public EFOwnership<CheckPointsConverter, FlowRateCheckPoint> _Owner
        {
            get;
            private set;
        }

        /// <summary>
        /// Owner
        /// </summary>
        public CheckPointsConverter Owner
        {
            get
            {
                return this._Owner.Owner;
            }
            set
            {
                this._Owner.Owner = value;
            }
        }

        /// <summary>
        /// Точка перепада давления на УБТ
        /// </summary>
        [Browsable(false)]
        public double _FlowRate { get; set; }
        /// <summary>
        /// Точка перепада давления на УБТ
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "FlowRate")]
        [EFCore.ValidationExt.GreaterThan(0d)]
        public double FlowRate
        {
            get
            {
                // The value is stored raw in _FlowRate and converted through GetMeasured and
                // SetMeasured, with the same domain id in both directions.
                return GetMeasured(_FlowRate, 17000);
            }
            set
            {
                SetMeasured(FlowRate, value, v => _FlowRate = v, 17000);
            }
        }

        /// <summary>
        /// Точка перепада давления на УБТ
        /// </summary>
        [Browsable(false)]
        public double _PressureLoss { get; set; }
        /// <summary>
        /// Точка перепада давления на УБТ
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "PressureLosses")]
        [EFCore.ValidationExt.GreaterThan(0d)]
        public double PressureLoss
        {
            get
            {
                // Converted the same way as FlowRate, but through its own domain id.
                return GetMeasured(_PressureLoss, 9000);
            }
            set
            {
                SetMeasured(PressureLoss, value, v => _PressureLoss = v, 9000);
            }
        }


        #endregion

        public int CompareTo(FlowRateCheckPoint other)
        {
            // Orders points by stored flow rate, so sorting puts them in ascending _FlowRate;
            // other must not be null.
            return this._FlowRate.CompareTo(other._FlowRate);
        }

        public override string ToString()
        {
            // Formats the pressure loss and the flow rate with their unit symbols through the
            // ValueAtValue_F4 resource; Description joins these strings.
            return String.Format(Resources.ValueAtValue_F4, PressureLoss, Domain.GetCurrentOUMSymbol(null, 9000), FlowRate, Domain.GetCurrentOUMSymbol(null, 17000));
        }

        #region Statics

        /// <summary>
        /// Property для метода GetOwner
        /// </summary>
        private static Expression<Func<FlowRateCheckPoint, CheckPointsConverter>> ownerProperty = t => t.Owner;


        /// <summary>
        /// Gives the ownership object the converter's check point list that holds this point.
        /// </summary>
        private static Func<CheckPointsConverter, IList<FlowRateCheckPoint>> childsListProperty = t => t._CheckPoints;

        #endregion
    }


    /// <summary>
    /// Расчет перепада по гидравлическому эквиваленту
    /// </summary>
    [Table("HydraulicDiameterConverter")]
    [DisplayNameRes(typeof(Resources), "HydraulicDiameter")]
    public class HydraulicDiameterConverter : CustomPressureLossConverter
    {
        public HydraulicDiameterConverter()
            : base()
        {
        }

        #region Data

        /// <summary>
        /// Гидравлический диаметр
        /// </summary>
        [Browsable(false)]
        public double _HydraulicDiameter { get; set; }

        /// <summary>
        /// Гидравлический диаметр
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "HydraulicDiameter")]
        [EFCore.ValidationExt.GreaterThan(0d)]
        public double HydraulicDiameter
        {
            get
            {
                return GetMeasured(_HydraulicDiameter, 2000);
            }
            set
            {
                SetMeasured(HydraulicDiameter, value, v => _HydraulicDiameter = v, 2000);
            }
        }

        /// <summary>
        /// Длина в м
        /// </summary>
        [Browsable(false)]
        public double _Length { get; set; }
        /// <summary>
        /// Длина в м
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "Length")]
        [EFCore.ValidationExt.GreaterThan(0d)]
        public double Length
        {
            get
            {
                return GetMeasured(_Length, 1000);
            }
            set
            {
                SetMeasured(Length, value, v => _Length = v, 1000);
            }
        }


        /// <summary>
        /// для отображения в Grid
        /// </summary>
        public override string Description
        {
            get
            {
                // Shows the diameter after the "Ø" sign, then the length, each with its current
                // unit symbol.
                return String.Format("{0}: {1} {2}, {3}: {4} {5}",
                    "Ø", HydraulicDiameter, Domain.GetCurrentOUMSymbol(null, 2000),
                    Resources.Length, Length, Domain.GetCurrentOUMSymbol(null, 1000));
            }
        }

        public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
        {
            // A change to Length or HydraulicDiameter also announces Description, wrapped in
            // SkipItemChanged, before the base handler runs for the original property.
            if (aProperty.PropertyName.Equals("Length") || aProperty.PropertyName.Equals("HydraulicDiameter"))
            {
                _PropertyChanged(new SkipItemChanged("Description"));
            }

            base._PropertyChanged(aProperty);
        }

        #endregion

        public override double GetPressureLoss(double aFlowRate, string aRheologyModel, double aMudWeight, IRPMData aFannReadings)
        {
            // Only a flow of exactly zero returns zero here; unlike the check-point converter, a
            // negative flow goes on to the calculation.
            if (aFlowRate == 0)
                return 0;

            // Uses the stored fields rather than the unit-converted properties.
            double lD = _HydraulicDiameter;
            double lLength = _Length;

            // An annular section with inner diameter 0 gives the area of a full circle of diameter
            // lD.
            double lArea = AnnularSection.Area(lD, 0);

            double lAvVelocity = aFlowRate / (lArea / 1e6);
            // The pipe is passed with inner diameter 0, and the calculator returns a pressure-loss
            // gradient for the given rheology, mud weight, Fann readings and velocity.
            var lResult = Calculator.PressureLoss(aRheologyModel, lD, 0, aMudWeight, aFannReadings, lAvVelocity);

            // Total loss is the gradient times the length; a gradient of 0.5 over a length of 10
            // gives 5.
            return lResult.PLGradient * lLength;
        }
    }
}
