/*
 * Models a well deviation survey. Each DeviationSurvey station stores measured depth, inclination
 * angle and azimuth as raw values, and the public MD, Angle and Azimuth properties read and write
 * them through GetMeasured and SetMeasured with a unit domain id. True vertical depth and
 * horizontal displacement are not stored; they are asked of dsOwner, with plain fallbacks when
 * there is no owner. The explicit ISurvey members hand the raw values to the CalcLibrary survey
 * code, and CompareTo lets stations be sorted by depth. HoleDeviation is the owner-side list that
 * fills in depths for newly added stations.
 */
using System;
using System.Data.SqlClient;
using System.Data.Entity;
using System.Linq.Expressions;
using EFCore;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;
using CalcLibrary.WellSurvey;

namespace SimulatorModel
{
    /// <summary>
    /// One survey station. The underscore properties hold the stored values, and the matching
    /// NotMapped properties are the views read through GetMeasured.
    /// </summary>
    [DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "DeviationSurvey")]
    public class DeviationSurvey : CustomEFObject, ISurvey, IComparable<DeviationSurvey>
    {
        public DeviationSurvey()
            : base()
        {
        }

        //VALUE
        [Browsable(false)]
        public double _MD
        {
            get;
            set;
        }

        [NotMapped]
        [DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "MD")]
        public double MD
        {
            get
            {
                return GetMeasured(() => _MD, (ushort)(SimulatorContext.DomainIds.DepthAndLength));
            }
            set
            {
                // SetMeasured receives the current MD as the old value, the new value, and a
                // callback that writes _MD, so the stored field is written through that callback
                // rather than directly.
                SetMeasured(MD, value, (v) => _MD = v, (ushort)(SimulatorContext.DomainIds.DepthAndLength));
            }
        }

        //VALUE
        [Browsable(false)]
        public double _Angle
        {
            get;
            set;
        }

        [NotMapped]
        [DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "Angle")]
        public double Angle
        {
            get
            {
                return GetMeasured(() => _Angle, (ushort)(SimulatorContext.DomainIds.AzimuthInclination));
            }
            set
            {
                SetMeasured(Angle, value, (v) => _Angle = v, (ushort)(SimulatorContext.DomainIds.AzimuthInclination));
            }
        }

        //VALUE
        [Browsable(false)]
        public double _Azimuth
        {
            get;
            set;
        }

        [NotMapped]
        [DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "Azimuth")]
        public double Azimuth
        {
            get
            {
                return GetMeasured(() => _Azimuth, (ushort)(SimulatorContext.DomainIds.AzimuthInclination));
            }
            set
            {
                SetMeasured(Azimuth, value, (v) => _Azimuth = v, (ushort)(SimulatorContext.DomainIds.AzimuthInclination));
            }
        }

        //PROPIEDAD CALCULADA
        [Browsable(false)]
        public double _TVD
        {
            get
            {
                // Without an owner the station is treated as vertical, so TVD equals MD. With an
                // owner, TVD comes from the owner's survey at this station's stored depth.
                if (dsOwner != null)
                    return dsOwner.GetTVD(_MD);
                else
                    return _MD;
            }
        }

        //PROPIEDAD CALCULADA
        [NotMapped]
        [DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "TVD")]
        public double TVD
        {
            get
            {
                return GetMeasured(() => _TVD, (ushort)(SimulatorContext.DomainIds.DepthAndLength));
            }
        }

        //PROPIEDAD CALCULADA
        [Browsable(false)]
        public double _HorizontalDisplacement
        {
            get
            {
                if (dsOwner != null)
                    return dsOwner.GetHorizontalDisplacement(_MD);
                else
                    return (0);
            }
        }

        //PROPIEDAD CALCULADA
        [DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "HorizontalDisplacement")]
        public double HorizontalDisplacement
        {
            get
            {
                return GetMeasured(() => _HorizontalDisplacement, (ushort)(SimulatorContext.DomainIds.DepthAndLength));
            }
        }

        [Browsable(false)]
        public double _Dogleg
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns null here, so in this class TVD always equals MD and horizontal displacement is
        /// always 0. Only a subclass that overrides this gives them survey-based values.
        /// </summary>
        public virtual IDeviationSurveyOwner dsOwner
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// The ISurvey members expose the stored values directly and bypass GetMeasured, so survey
        /// calculations work on the raw values.
        /// </summary>
        double ISurvey.Depth
        {
            get
            {
                return _MD;
            }
        }

        double ISurvey.Angle
        {
            get
            {
                return _Angle;
            }
            set
            {
                _Angle = value;
            }
        }

        double ISurvey.Azimuth
        {
            get
            {
                return _Azimuth;
            }
            set
            {
                _Azimuth = value;
            }
        }


        /// <summary>
        /// Orders stations by stored measured depth only, so two stations at the same depth compare
        /// as equal whatever their angle or azimuth.
        /// </summary>
        public int CompareTo(DeviationSurvey other)
        {
            return _MD.CompareTo(other._MD);
        }
    }

    /// <summary>
    /// Station list belonging to an owner that implements IDeviationSurveyOwner; the owner's _Top
    /// is the depth at which the first station starts.
    /// </summary>
    public class HoleDeviation<Entity1, Entity2> :
        EFList<Entity1, Entity2> where Entity1 : CustomEFObject, IDeviationSurveyOwner where Entity2 : DeviationSurvey, new()
    {
        public HoleDeviation(Entity1 aOwner, Expression<Func<Entity1, ICollection<Entity2>>> aChildsProperty, Action<Entity2, Entity1> aSetter)
            : base(aOwner, aChildsProperty, aSetter)
        {
        }

        public double _InitialDepth
        {
            get
            {
                return ((IDeviationSurveyOwner)Owner)._Top;
            }
        }

        protected override void FillNew(Entity2 aChild)
        {
            // Count already includes the child being filled, so Count == 1 means this is the first
            // station, and Count - 2 indexes the previous last station. For example, with a top of
            // 1000 and ToSource returning 50, new stations get depths of 1000, 1050 and 1100.
            if (Count == 1)
            {
                aChild._MD = _InitialDepth;
            }
            else
                aChild._MD = this[Count - 2]._MD + UnitSystem.ToSource(50, (ushort)SimulatorContext.DomainIds.DepthAndLength);
        }

        public double Top
        {
            get
            {
                return _InitialDepth;
            }
        }
    }
}
