/*
 * Base drilling process that owns an ordered list of drilling operations, the starting hole depth
 * and bit position, and one Cuttings object. The constructor creates both the list and the
 * cuttings, so neither is null afterwards. _StandLength and InitialMud return 0 and null here;
 * ProjectDrillingProcess overrides them with values from its project. A change to
 * InitialBitPosition is pushed down to every operation, and the list is then reset.
 */
using System;
using System.Collections.Generic;
using EFCore;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using SimulatorModel.Validators;
using SimulatorModel.Properties;
using System.ComponentModel;
using System.Data.Entity;
using System.Collections;

namespace SimulatorModel
{
    [DisplayNameRes("DrillingProcess", ResType = typeof(Resources))]
    public class DrillingProcess : CustomEFObject
    {
        internal static Expression<Func<DrillingProcess, ICollection<DrillingOperation>>> operationsProperty = (t => t._Operations);
  
        public DrillingProcess()
            : base()
        {
            _Operations = new OperationsList(this);
            // The defaults are written straight into the backing fields, which skips change
            // notification and validation. The values 2.6 and 40 lie inside the 1 to 10 and 30 to
            // 50 ranges that the Cuttings attributes declare.
            drillingSolids = new Cuttings() { _Size = 12.7, _SpGravity = 2.6, _Sphericity = 40d };
        }
 
        [Browsable(false)]
        public OperationsList _Operations { get; private set; }
  
        [NotMapped]
        [DisplayNameRes("DrillingOperations", ResType = typeof(Resources))]
        public OperationsList Operations { get { _Operations.LoadData(); return _Operations; } }

        [Browsable(false)]
        public double _InitialDepth { get; set; }

        [DisplayNameRes("InitialHoleDepth", ResType = typeof(Resources))]
        [NotMapped]
        public double InitialDepth { get { return GetMeasured(() => _InitialDepth); } set { SetMeasured(InitialDepth, value, v => _InitialDepth = v); } }

        
        [Browsable(false)]
        public double _InitialBitPosition { get; set; }

        [DisplayNameRes("InitialBitPosition", ResType = typeof(Resources))]
        [CustomValidation(typeof(Validators.DrillingProcess), "BitPosition")]
        [NotMapped]
        public double InitialBitPosition { get { return GetMeasured(() => _InitialBitPosition); } set { SetMeasured(InitialBitPosition, value, v => _InitialBitPosition = v); } }


        [NotMapped]
        [Browsable(false)]
        public virtual double _StandLength { get { return 0; } }

        public virtual FluidProperties InitialMud { get { return null; } }


        private Cuttings drillingSolids;
        [DisplayNameRes("DrillingSolids", ResType = typeof(Resources))]
        public Cuttings DrillingSolids
        {
            get { return drillingSolids; }
            // ReadFrom copies into the existing instance, so a reference handed out earlier by the
            // getter still points at the current values.
            private set { drillingSolids.ReadFrom(value); }
        }

        public override void FillNew()
        {
            base.FillNew();
        }

        public override void _PropertyChanged(System.ComponentModel.PropertyChangedEventArgs aProperty)
        {
            base._PropertyChanged(aProperty);
            if (aProperty.PropertyName.Equals("Progress"))
            {
                _PropertyChanged(new SkipItemChanged("FinalDepth"));//prevent to show unsaved valves
            }
            else if (aProperty.PropertyName.Equals("InitialBitPosition"))
            {
                // Every operation gets a change notification with an empty property name, and then
                // the list is reset, so operation values shown elsewhere are read again after the
                // starting bit position moves.
                Operations.ForEach(t => t._PropertyChanged(String.Empty));
                _Operations.OnListChanged(ListChangedType.Reset, -1);
            }
        }
    }
}
