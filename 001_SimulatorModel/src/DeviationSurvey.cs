using CalcLibrary.WellSurvey;
using EFCore;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;

namespace SimulatorModel
{
    /// <summary>
    /// Deviation survey
    /// </summary>
    [DisplayNameRes(typeof(Properties.Resources), "DeviationSurvey")]
    public class DeviationSurvey : CustomEFObject, ISurvey, IComparable<DeviationSurvey>
    {
        /// <summary>
        /// Depths are stored in source units. MD, TVD and HorizontalDisplacement all convert with
        /// 1000L.
        /// </summary>
        [Browsable(false)]
        public double _MD { get; set; }
        /// <summary>
        /// Measured depth, distance measured along borehole axis relative to RKB.
        /// Unit: [m]
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "MD")]
        public double MD { get => GetMeasured(() => _MD, 1000L); set => SetMeasured(MD, value, v => _MD = v, 1000L); }

        [Browsable(false)]
        public double _Angle { get; set; }
        /// <summary>
        /// Angle (really inclination angle) is the angle of borehole from vertical.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "Angle")]
        public double Angle
        {
            get => GetMeasured(() => _Angle, 13000L);
            set => SetMeasured(Angle, value, v => _Angle = v, 13000L);
        }

        [Browsable(false)]
        public double _Azimuth { get; set; }
        /// <summary>
        /// Azimuth is the compass direction in which the borehole is pointing in space.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "Azimuth")]
        public double Azimuth
        {
            get => GetMeasured(() => _Azimuth, 13000L);
            set => SetMeasured(Azimuth, value, v => _Azimuth = v, 13000L);
        }

        [Browsable(false)]
        public double _TVD
        {
            // With no survey owner the well is treated as vertical, so TVD equals MD. For example,
            // MD 1500 gives TVD 1500.
            get
            {
                if (dsOwner != null)
                    return dsOwner.GetTVD(_MD);
                return _MD;
            }
        }
        /// <summary>
        /// The true vertical depth, vertically distance measured along borehole axis relative to RKB..
        /// Unit: [m]
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "TVD")]
        public double TVD { get => GetMeasured(() => _TVD, 1000L); }

        [Browsable(false)]
        public double _HorizontalDisplacement
        {
            // With no survey owner the horizontal displacement is 0, which matches the vertical
            // fallback for TVD.
            get
            {
                if (dsOwner != null)
                    return dsOwner.GetHorizontalDisplacement(_MD);
                return 0;
            }
        }
        [DisplayNameRes(typeof(Properties.Resources), "HorizontalDisplacement")]
        public double HorizontalDisplacement { get => GetMeasured(() => _HorizontalDisplacement, 1000L); }

        [Browsable(false)]
        public double _Dogleg
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// This is null in this class, so TVD and displacement use the vertical fallbacks unless a
        /// subclass overrides it.
        /// </summary>
        public virtual IDeviationSurveyOwner dsOwner { get => null; }

        double ISurvey.Depth { get => _MD; }

        /// <summary>
        /// Writes through ISurvey go straight to the stored fields and bypass unit conversion.
        /// </summary>
        double ISurvey.Angle { get => _Angle; set => _Angle = value; }

        double ISurvey.Azimuth { get => _Azimuth; set => _Azimuth = value; }

        /// <summary>
        /// Rows are ordered by stored MD. Passing a null other throws.
        /// </summary>
        public int CompareTo(DeviationSurvey other)
        {
            return _MD.CompareTo(other._MD);
        }
    }
    //
    // Summary:
    //     Holds EFLoadedList, with usefull methods for hole survey.
    //
    // Type parameters:
    //   Entity1:
    //     Type of the parent entity
    //
    //   Entity2:
    //     Type of the child entity
    public class HoleDeviation<Entity1, Entity2> : EFList<Entity1, Entity2> where Entity1 : CustomEFObject, IDeviationSurveyOwner where Entity2 : DeviationSurvey, new()
    {
        public HoleDeviation(Entity1 aOwner, Expression<Func<Entity1, ICollection<Entity2>>> aChildsProperty, Action<Entity2, Entity1> aSetter) : base(aOwner, aChildsProperty, aSetter)
        {
        }

        //
        // Summary:
        //     Initial depth of the open hole.
        public double _InitialDepth { get => Owner._Top; }

        /// <summary>
        /// When Count is 1 the new child is the only row, so it starts at the open-hole top.
        /// Otherwise this[Count - 2] is the previous row, and the new row is placed 50 user depth
        /// units deeper, converted to source units.
        /// </summary>
        protected override void FillNew(Entity2 aChild)
        {
            if (Count == 1)
                aChild._MD = _InitialDepth;
            else
                aChild._MD = (this[Count - 2])._MD + UnitSystem.ToSource(50, 1000L);
        }

        public double Top => _InitialDepth;
    }
}
