/*
 * Models a casing string that belongs to a drilling interval and has a kind, a shoe depth and a
 * list of sections. Only the shoe depth is stored. The top depth is derived by subtracting the
 * summed section lengths from the shoe, and setting the top resizes the first section instead. TVD
 * values come from the interval's wellbore when one exists. Property changes are forwarded to the
 * owning interval, and two validators check the depths against the hole bottom and the shoe.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using CalcLibrary.Hydraulic;
using EFCore;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;

namespace SimulatorModel
{
    [DisplayNameRes(typeof(Properties.Resources), "CasingString")]
    [Table("DICasingStrings")]
    public class CasingString : Column
    {
        /// <summary>
        /// Both helpers are built here because DrillingIntervalId, DrillingInterval, _KindId, _Kind
        /// and Kind all read or write through them, and none of these has a backing field of its
        /// own.
        /// </summary>
        public CasingString()
        {
            _DrillingInterval = new EFOwnership<DrillingInterval, CasingString>(this, ownerProperty, childsListProperty);
            KindLink = new EFLink<CasingString, KindOfCasing>(this, kindProperty);
        }
        /// <summary>
        /// These are shared by every instance. They name the navigation property and the interval's
        /// _CasingString child list handed to the ownership helper, and the kind navigation handed
        /// to the link helper.
        /// </summary>
        private static Expression<Func<CasingString, DrillingInterval>> ownerProperty = t => t.DrillingInterval;
        private static Func<DrillingInterval, IList<CasingString>> childsListProperty = t => t._CasingString;
        private static Expression<Func<CasingString, KindOfCasing>> kindProperty = t => t._Kind;

        /// <summary>
        /// The foreign key lives in the ownership helper, so it shares state with the
        /// DrillingInterval navigation below.
        /// </summary>
        [Browsable(false)]
        public long? DrillingIntervalId
        {
            get
            {
                return _DrillingInterval.OwnerId;
            }
            set
            {
                _DrillingInterval.OwnerId = value;
            }
        }
        [Browsable(false)]
        [NotMapped]
        public EFOwnership<DrillingInterval, CasingString> _DrillingInterval { get; private set; }

        public DrillingInterval DrillingInterval
        {
            get
            {
                return _DrillingInterval.Owner;
            }
            set
            {
                _DrillingInterval.Owner = value;
            }
        }

        [Browsable(false)]
        [NotMapped]
        public EFLink<CasingString, KindOfCasing> KindLink { get; set; }
        [Browsable(false)]
        public long? _KindId
        {
            get
            {
                return KindLink.Id;
            }
            set
            {
                KindLink.Id = value;
            }
        }
        /// <summary>
        /// Assigning here calls KindLink.OnContextLoad. The user-facing Kind setter instead goes
        /// through SetValue and KindLink.Entity, so the two ways of assigning a kind stay distinct.
        /// </summary>
        [Browsable(false)]
        public KindOfCasing _Kind
        {
            get
            {
                return KindLink.Entity;
            }
            set
            {
                KindLink.OnContextLoad(value);
            }
        }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "Type")]
        public KindOfCasing Kind
        {
            get
            {
                return _Kind;
            }
            set
            {
                SetValue(_Kind, value, v => KindLink.Entity = v);
            }
        }

        /// <summary>
        /// The top is derived, not stored: shoe depth minus the sum of the raw section lengths. For
        /// example, shoe 1000 with sections 300 and 200 gives a top of 500. With no sections the
        /// top equals the shoe.
        /// </summary>
        [Browsable(false)]
        public double _TopMD
        {
            get
            {
                return _ShoeMD - (Sections.Count > 0 ? Sections.Sum(t => t._Length) : 0);
            }
        }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "TopMD")]
        [CustomValidation(typeof(CasingString), "Top")]
        [NotImportable]
        public double TopMD
        {
            get
            {
                return GetMeasured(() => _TopMD, SimulatorContext.DomainIds.DepthAndLength);
            }
            // Moves the top by resizing only the first section. With no sections the value is
            // ignored, and a negative value becomes 0. Trace with shoe 1000 and sections 300 and
            // 200 (top 500): setting 600 gives a difference of 100, so the first section drops to
            // 200. Setting 400 gives -100, Math.Min keeps -100 and the section grows to 400.
            // Setting 900 gives 400, which Math.Min caps at 300, so the section empties and the
            // top reads 800.
            set
            {
                var firstHole = Sections.FirstOrDefault();
                if (firstHole == null) return;
                if (value < 0) value = 0;
                var topDif = value - TopMD;
                firstHole.Length -= Math.Min(topDif, firstHole.Length);
            }
        }

        [Browsable(false)]
        public double _ShoeMD { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "ShoeMD")]
        [CustomValidation(typeof(CasingString), "ShoeDepth")]
        public double ShoeMD
        {
            get
            {
                return GetMeasured(() => _ShoeMD, SimulatorContext.DomainIds.DepthAndLength);
            }
            set
            {
                SetMeasured(ShoeMD, value, v => _ShoeMD = v, SimulatorContext.DomainIds.DepthAndLength);
            }
        }

        /// <summary>
        /// Returns the measured depth unchanged when the interval has no wellbore. DrillingInterval
        /// itself must be set, because it is dereferenced before that check.
        /// </summary>
        protected virtual double GetTVD(double aMD)
        {
            if (DrillingInterval.Wellbore == null)
                return aMD;

            return DrillingInterval.Wellbore.GetTVD(aMD);
        }

        [Browsable(false)]
        public double _TopTVD
        {
            get { return GetTVD(_TopMD); }
        }

        [Browsable(false)]
        public double _ShoeTVD
        {
            get { return GetTVD(_ShoeMD); }
        }

        [DisplayNameRes(typeof(Properties.Resources), "TopTVD")]
        public double TopTVD { get { return GetMeasured(_TopTVD, SimulatorContext.DomainIds.DepthAndLength); } }
        [DisplayNameRes(typeof(Properties.Resources), "ShoeTVD")]
        public double ShoeTVD { get { return GetMeasured(_ShoeTVD, SimulatorContext.DomainIds.DepthAndLength); } }

        /// <summary>
        /// Hides Column's virtual member with new rather than override, so a call through a Column
        /// reference reaches Column's getter; both getters return 0.
        /// </summary>
        [Browsable(false)]
        public new double _VolumeBehind { get { return 0; } }
        [DisplayNameRes(typeof(Properties.Resources), "VolumeBehindCasing")]
        [DescriptionRes(typeof(Properties.Resources), "VolumeBehindCasingDesc")]
        public double VolumeBehind { get { return GetMeasured(_VolumeBehind, SimulatorContext.DomainIds.Volume); } }

        /// <summary>
        /// Raises the normal notification first. A change to Sections or ShoeMD also raises one
        /// with an empty name, because TopMD and TopTVD depend on both. The owning interval is then
        /// told that CasingString changed, except for empty-named notifications.
        /// </summary>
        public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
        {
            base._PropertyChanged(aProperty);

            if (aProperty.PropertyName.Equals("Sections") ||
                aProperty.PropertyName.Equals("ShoeMD"))
                base._PropertyChanged(string.Empty);

            if (DrillingInterval != null && aProperty.PropertyName != string.Empty)
                DrillingInterval._PropertyChanged("CasingString");
        }

        /// <summary>
        /// Reads 0 when the interval has no hole size assigned.
        /// </summary>
        [Browsable(false)]
        public virtual double _HoleDiameter { get { return DrillingInterval.HoleSize == null ? 0 : DrillingInterval.HoleSize._Diameter; } }
        [Browsable(false)]
        public virtual double _HoleDepth { get { return DrillingInterval._BottomMD; } }

        /// <summary>
        /// Validation callback for ShoeMD. The shoe may equal the hole bottom but must not exceed
        /// it, and a null return means the value passed. The hole depth is passed through
        /// GetMeasured with the literal id 1000 before the comparison.
        /// </summary>
        public static ValidationResult ShoeDepth(double value, ValidationContext context)
        {
            var instance = context.ObjectInstance as CasingString;

            if (value > instance.GetMeasured(instance._HoleDepth, 1000))
                return new ValidationResult(Properties.Resources.ShoeDepthShouldBeLessThanOrEqualHoleDepth);

            return null;
        }

        /// <summary>
        /// Validation callback for TopMD. The top must lie strictly above the shoe, so a top equal
        /// to ShoeMD is rejected.
        /// </summary>
        public static ValidationResult Top(double value, ValidationContext context)
        {
            var instance = context.ObjectInstance as CasingString;

            if (value >= instance.ShoeMD)
                return new ValidationResult(Properties.Resources.TopShouldBeLessThanShoeDepth);

            return null;

        }

        public override CustomEFObject GetOwner()
        {
            return DrillingInterval;
        }

        /// <summary>
        /// Allows a pipe only when its pipe type has system id 1000, the interval has a hole size,
        /// and the tool's outer diameter is strictly below the hole diameter. For example, a hole
        /// of 200 rejects a tool with OD 200.
        /// </summary>
        public override bool AllowToUse(Pipe tool)
        {
            return tool.PipeType._SystemId == 1000 && DrillingInterval.HoleSize != null && DrillingInterval.HoleSize._Diameter > tool._OD;
        }
    }
}
