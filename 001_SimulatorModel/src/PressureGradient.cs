/*
 * Each PressureGradient is one point of a depth-ordered pressure profile. Only true vertical depth
 * and equivalent density are persisted. Pressure and Gradient are derived from them in both
 * directions through Calculator, relative to the owner's air gap and to the previous point in the
 * owning list. The public wrappers convert between stored and display units through
 * GetMeasured/SetMeasured. PressureProfile is the list that assigns starting depths to new points.
 */
using CalcLibrary.PVT;
using EFCore;
using SimulatorModel.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;

namespace SimulatorModel
{
    [DisplayNameRes(typeof(Resources), nameof(Resources.PressureGradient))]
    public class PressureGradient : CustomEFObject, IComparable<PressureGradient>
    {
        public PressureGradient() : base()
        {
        }

        #region TVD
        [Browsable(false)]
        public double _TVD { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(Resources.TVD))]
        public double TVD { get => GetMeasured(() => _TVD, SimulatorContext.DomainIds.DepthAndLength); set { if(SetMeasured(TVD, value, v => _TVD = v, SimulatorContext.DomainIds.DepthAndLength)) OnTVDChanged(); } }

        protected virtual void OnTVDChanged()
        {
        }
        #endregion

        #region EqDensity
        [Browsable(false)]
        public double _EqDensity { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(Resources.EqDensity))]
        public double EqDensity { get => GetMeasured(() => _EqDensity, SimulatorContext.DomainIds.Density); set => SetMeasured(EqDensity, value, v => _EqDensity = v, SimulatorContext.DomainIds.Density); }
        #endregion

        [Browsable(false)]
        [NotMapped]
        [Calculated2Ways(nameof(_EqDensity))]
        public double _Pressure
        {
            // Pressure is not stored: density is converted at the depth below the owner's air gap
            // (full TVD when there is no owner), and 98.0 is added. The setter subtracts the same
            // 98.0 before converting back, so both directions work on the same basis and only
            // _EqDensity changes.
            get => Calculator.ESDToPressure(_EqDensity, _TVD - (Owner?._AirGap ?? 0.0)) + 98.0;
            set => _EqDensity = Calculator.PressureToESD(value - 98.0, _TVD - (Owner?._AirGap ?? 0.0));
        }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(Resources.Pressure))]
        public double Pressure
        {
            get => GetMeasured(() => _Pressure, SimulatorContext.DomainIds.Pressure);
            set => SetMeasured(Pressure, value, v => _Pressure = v, SimulatorContext.DomainIds.Pressure);
        }

        [Browsable(false)]
        [NotMapped]
        [Calculated2Ways(nameof(_EqDensity))]
        public double _Gradient
        {
            get
            {
                // Without a sibling list there is no previous point, so the gradient reads as 0
                // and writes are ignored.
                if (OwnedList == null) return default;
                var prev = OwnedList.Previous(this);
                // The first point measures its interval from the owner's air gap and from the same
                // 98.0 base that _Pressure adds.
                var depth = prev?._TVD ?? Owner._AirGap;
                var press = prev?._Pressure ?? 98.0;
                // Two points at the same depth would divide by zero, so 0 is returned instead.
                // Example: previous point at TVD 100 with pressure 200, this one at 150 with 300,
                // gives (300-200)/50 = 2.
                if (_TVD != depth)
                    return (_Pressure - press) / (_TVD - depth);
                else return 0.0;
            }
            set {
                if (OwnedList == null) return;
                var prev = OwnedList.Previous(this);
                var depth = prev?._TVD ?? Owner._AirGap;
                var press = prev?._Pressure ?? 98.0;
                // This inverts the getter. The new pressure goes through the _Pressure setter into
                // _EqDensity, so later points keep their densities but their derived gradients
                // change.
                _Pressure = press + (_TVD - depth) * value;
            }
        }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(Resources.PressureGradient))]
        public double Gradient
        {
            get => GetMeasured(() => _Gradient, SimulatorContext.DomainIds.PressureGradient);
            set => SetMeasured(Gradient, value, v => _Gradient = v, SimulatorContext.DomainIds.PressureGradient);
        }

        /// <summary>
        /// Both return null in the base class; a subclass must supply the list and owner before
        /// gradients and air-gap offsets take effect.
        /// </summary>
        protected virtual IEnumerable<PressureGradient> OwnedList => null;
        [NotMapped]
        [Browsable(false)]
        protected virtual IPressureGradientOwner Owner => null;

        public int CompareTo(PressureGradient other) => _TVD.CompareTo(other._TVD);

        public override string ToString()
        {
           return string.Format(Resources.AtDepth_F4, EqDensity, Domain.GetCurrentOUMSymbol(Context, 12000L), TVD, Domain.GetCurrentOUMSymbol(Context, 1000L));
        }
    }

    public class PressureProfile<Entity1, Entity2> : EFList<Entity1, Entity2>
        where Entity1 : CustomEFObject, IPressureGradientOwner
        where Entity2 : PressureGradient, new()
    {
        public PressureProfile(Entity1 aOwner, System.Linq.Expressions.Expression<System.Func<Entity1, System.Collections.Generic.ICollection<Entity2>>> aChildsProperty, Action<Entity2, Entity1> aSetter) : base(aOwner, aChildsProperty, aSetter)
        {
        }

        public double _InitialDepth => Owner._Top;

        protected override void FillNew(Entity2 aChild)
        {
            // The new child is already counted, so Count 1 means it is the only point and it
            // starts at the owner's top. Otherwise it is placed 50 display units below the point
            // before it (this[Count - 2]), converted to stored units.
            if (Count == 1)
                aChild._TVD = _InitialDepth;
            else
                aChild._TVD = this[Count - 2]._TVD + UnitSystem.ToSource(50.0, SimulatorContext.DomainIds.DepthAndLength);
        }
    }
}
