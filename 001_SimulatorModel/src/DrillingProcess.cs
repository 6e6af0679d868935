/*
 * Holds a drilling process: its list of operations, the hole depth and bit position it starts
 * from, and the properties of the drilled cuttings. Operations load on read through the Operations
 * getter. A change to the starting bit position is pushed to every operation and then to the list
 * as a reset. Stand length and initial mud get neutral defaults here, which subclasses replace
 * with project values.
 */
namespace SimulatorModel
{
    using EFCore;
    using System;
    using System.Linq.Expressions;
    using System.ComponentModel;
    using System.Collections.Generic;
    using CalcLibrary;
    using EFCore.ValidationExt;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.ComponentModel.DataAnnotations;
    using SimulatorModel.Validators;
    using SimulatorModel.Properties;

    [DisplayNameRes(typeof(Resources), "DrillingProcess")]
    public class DrillingProcess : CustomEFObject
    {
        /// <summary>
        /// Created once with defaults and never replaced; the DrillingSolids setter passes new
        /// values to this instance through ReadFrom.
        /// </summary>
        Cuttings drillingSolids;
        
        public DrillingProcess()
        {
            _Operations = new OperationsList(this);
            // Default cuttings in internal units; the 40 for _Sphericity lies inside the 30 to 50
            // degree range that Sphericity allows.
            drillingSolids = new Cuttings() { _Size = 12.7, _SpGravity = 2.6, _Sphericity = 40 };
        }

        [Browsable(false)]
        public OperationsList _Operations { get; private set; }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "DrillingOperations")]
        public OperationsList Operations
        {
            get
            {
                _Operations.LoadData();
                return _Operations;
            }
        }
        /// <summary>
        /// Entity Framework mapping for the operations collection, pointed at the backing list.
        /// </summary>
        internal static Expression<Func<DrillingProcess, ICollection<DrillingOperation>>> operationsProperty = (t) => t._Operations;

        /// <summary>
        /// Starting hole depth in internal depth units; InitialDepth exposes it through
        /// GetMeasured/SetMeasured.
        /// </summary>
        [Browsable(false)]
        public double _InitialDepth { get; set; }

        #region InitialDepth
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "InitialHoleDepth")]
        public double InitialDepth
        {
            get
            {
                return GetMeasured(() => _InitialDepth);
            }
            set
            {
                SetMeasured(InitialDepth, value, v => _InitialDepth = v);
            }
        }
        #endregion

        [Browsable(false)]
        public double _InitialBitPosition { get; set; }

        #region InitialBitPosition
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "InitialBitPosition")]
        [CustomValidation(typeof(Validators.DrillingProcess), "BitPosition")]
        public double InitialBitPosition
        {
            get
            {
                return GetMeasured(() => _InitialBitPosition);
            }
            set
            {
                SetMeasured(InitialBitPosition, value, v => _InitialBitPosition = v);
            }
        }
        #endregion

        /// <summary>
        /// Zero at this level; ProjectDrillingProcess takes it from the project's rig.
        /// </summary>
        [NotMapped, Browsable(false)]
        public virtual double _StandLength { get { return 0; } }

        /// <summary>
        /// No initial mud at this level; ProjectDrillingProcess returns the project's first mud in
        /// hole.
        /// </summary>
        public virtual FluidProperties InitialMud
        {
            get { return null; }
        }


        #region Notification

        public override void FillNew()
        {
            base.FillNew();
        }

        public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
        {
            base._PropertyChanged(aProperty);

            // A Progress change is followed by a FinalDepth notification wrapped in
            // SkipItemChanged.
            if (aProperty.PropertyName.Equals("Progress"))
            {
                _PropertyChanged(new SkipItemChanged("FinalDepth"));
            }
            else if (aProperty.PropertyName.Equals("InitialBitPosition"))
            {
                Operations.ForEach(t => t._PropertyChanged(String.Empty)); //For changed position of Reaming and Washing in hole
                // After the per-operation notices, the whole operation list is reset as well.
                _Operations.OnListChanged(ListChangedType.Reset, -1);
            }
        }

        #endregion
        [DisplayNameRes(typeof(Resources), "DrillingSolids")]
        public Cuttings DrillingSolids
        {
            get
            {
                return drillingSolids;
            }
            private set
            {
                drillingSolids.ReadFrom(value);
            }
        }
    }

    /// <summary>
    /// As an Entity Framework complex type, its values are stored in the columns of the owning row
    /// rather than in a table of their own.
    /// </summary>
    [DisplayNameRes(typeof(Resources), "DrillingSolids"), ComplexType]
    public class Cuttings : CustomEFObject
    {
        /// <summary>
        /// Specific gravity has no unit: SpGravity reads it without conversion and accepts 1 to 10.
        /// </summary>
        [Browsable(false)]
        public double _SpGravity { get; set; }

        #region SpGravity
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "SpecificGravity")]
        [RangeExt(1.0, 10.0, (long)MeasureType.Undefined, false)]
        public double SpGravity
        {
            get
            {
                return _SpGravity;
            }
            set
            {
                SetValue(SpGravity, value, v => _SpGravity = v);
            }
        }
        #endregion

        [Browsable(false)]
        public double _Size { get; set; }

        #region Size
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "Size")]
        [GreaterThan(0.0)]
        public double Size
        {
            get
            {
                return GetMeasured(_Size, MeasureType.Length);
            }
            set
            {
                SetMeasured(Size, value, v => _Size = v, MeasureType.Length);
            }
        }
        #endregion

        [Browsable(false)]
        public double _Sphericity { get; set; }

        #region ReposeAngle
        /// <summary>
        /// Stored as _Sphericity but shown and range-checked as a repose angle in degrees, 30 to
        /// 50.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "ReposeAngle")]
        [RangeExt(30.0, 50.0, (long)MeasureType.Deg, true)]
        public double Sphericity
        {
            get
            {
                return GetMeasured(_Sphericity, MeasureType.Deg);
            }
            set
            {
                SetMeasured(Sphericity, value, v => _Sphericity = v, MeasureType.Deg);
            }
        }
        #endregion
    }
}
