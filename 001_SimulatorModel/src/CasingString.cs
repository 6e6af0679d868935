/*
 * Models a casing string owned by a drilling interval and carrying a casing kind. Only the shoe
 * depth is stored; the top is the shoe minus the summed section lengths, and setting the top
 * resizes the first section. TVDs come from the interval's wellbore. Validators tie the shoe to
 * the hole depth and the top to the shoe, and changes are passed up to the interval.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;
using EFCore;

namespace SimulatorModel
{
	[Table("DICasingStrings")]
	[DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "CasingString")]
	public class CasingString : Column
	{
		/// <summary>
		/// Static selectors shared by all instances: the owner navigation and the owner's child
		/// list go to EFOwnership, and the kind navigation goes to EFLink.
		/// </summary>
		static Expression<Func<CasingString, DrillingInterval>> ownerProperty = t => t.DrillingInterval;
		static Func<DrillingInterval, IList<CasingString>> childsListProperty = t => t._CasingString;
		static Expression<Func<CasingString, KindOfCasing>> kindProperty = t => t._Kind;

		/// <summary>
		/// The helpers must exist before any Id or navigation property is touched, because
		/// DrillingIntervalId, DrillingInterval, _KindId and _Kind all read and write through them.
		/// </summary>
		public CasingString()
		{
			_DrillingInterval = new EFOwnership<DrillingInterval, CasingString>(this, ownerProperty, childsListProperty);
			KindLink = new EFLink<CasingString, KindOfCasing>(this, kindProperty);
		}

		[Browsable(false)]
		public long? DrillingIntervalId { get { return _DrillingInterval.OwnerId; } set { _DrillingInterval.OwnerId = value; }}

		[Browsable(false)]
		[NotMapped]
		public EFOwnership<DrillingInterval, CasingString> _DrillingInterval { get; private set; }

		public DrillingInterval DrillingInterval { get { return _DrillingInterval.Owner; } set { _DrillingInterval.Owner = value; } }

		[Browsable(false)]
		[NotMapped]
		public EFLink<CasingString, KindOfCasing> KindLink { get; set; }

		[Browsable(false)]
		public long? _KindId { get { return KindLink.Id; } set { KindLink.Id = value; } }

		/// <summary>
		/// Both setters end in KindLink: this one hands the value to OnContextLoad, while Kind
		/// assigns KindLink.Entity through SetValue.
		/// </summary>
		[Browsable(false)]
		public KindOfCasing _Kind { get { return KindLink.Entity; } set { KindLink.OnContextLoad(value); } }

		[NotMapped]
        [DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "Type")]
        public KindOfCasing Kind { get { return _Kind; } set { SetValue<KindOfCasing>(_Kind, value, v => KindLink.Entity = v); } }

		[Browsable(false)]
		public double _TopMD
		{
			// With a shoe at 2000 and sections of 1200 and 500, the top is 300; with no sections
			// it equals the shoe.
			get {return _ShoeMD - ( Sections.Count > 0 ? Sections.Sum(t => t._Length) : 0);}
		}

		[NotMapped]
		[DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "TopMD")]
		[CustomValidation(typeof(CasingString), "Top")]
		[NotImportable]
		public double TopMD
		{
			get { return GetMeasured(()=>_TopMD, (long)Dimensions.Depth);}
			// The change in top comes off the first section, capped at its length: moving the top
			// from 300 to 400 shortens it by 100, and moving it to 200 lengthens it by 100. Values
			// below 0 become 0, and without sections nothing happens.
			set {
				var casingSection = Sections.FirstOrDefault();
				if (casingSection == null)
					return;

				if (value < 0)
					value = 0;

				var sectionLength = value - TopMD; // diff
				casingSection.Length -= Math.Min(sectionLength, casingSection.Length);
			}
		}

		[Browsable(false)]
		public double _ShoeMD {get;set;}
		
		[NotMapped]
		[DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "ShoeMD")]
		[CustomValidation(typeof(CasingString), "ShoeDepth")]
		public double ShoeMD { get { return GetMeasured(() => _ShoeMD, (long)Dimensions.Depth); } set { SetMeasured(ShoeMD, value, v => _ShoeMD = v, (long)Dimensions.Depth); } }
		
		#region VD's
		/// <summary>
		/// Returns the MD unchanged when the interval has no wellbore; DrillingInterval itself must
		/// be set.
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

		[DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "TopTVD")]
		public double TopTVD { get { return GetMeasured(_TopTVD, (long)Dimensions.Depth); } }

		[DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "ShoeTVD")]
		public double ShoeTVD { get { return GetMeasured(_ShoeTVD, (long)Dimensions.Depth); } }
		#endregion

		[Browsable(false)]
		public double _VolumeBehind
		{
			get {return 0;}
		}

        [DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "VolumeBehindCasing")]
		[DescriptionRes(typeof(SimulatorModel.Properties.Resources), "VolumeBehindCasingDesc")]
		public double VolumeBehind {get { return GetMeasured(_VolumeBehind, (long)Dimensions.Volume); } }

        /// <summary>
        /// A change to Sections or ShoeMD is re-raised with an empty name, since the top and the
        /// TVDs derive from them. When an interval is set, each named change is reported to it as
        /// CasingString.
        /// </summary>
        public override void _PropertyChanged(System.ComponentModel.PropertyChangedEventArgs aProperty)
        {
            base._PropertyChanged(aProperty);
			
			if (aProperty.PropertyName.Equals("Sections") || aProperty.PropertyName.Equals("ShoeMD"))
				base._PropertyChanged(string.Empty);
			if (DrillingInterval != null && aProperty.PropertyName != string.Empty)
				DrillingInterval._PropertyChanged("CasingString");
		}

		#region Prompters
		[Browsable(false)]
		public virtual double _HoleDiameter
		{
			get
			{
				if (DrillingInterval.HoleSize == null)
					return 0;
				return DrillingInterval.HoleSize._Diameter;
			}
		}
		[Browsable(false)]
		public virtual double _HoleDepth
		{
            get { return DrillingInterval._BottomMD; }
		}
		#endregion
		
		/// <summary>
		/// The value and the hole depth are compared in the same measured units; null means valid,
		/// so a shoe exactly at hole depth passes.
		/// </summary>
		public static ValidationResult ShoeDepth(double value, ValidationContext context)
		{
			var column = context.ObjectInstance as CasingString;
			if (value > column.GetMeasured(column._HoleDepth, (long)Dimensions.Depth))
			{
				return new ValidationResult(Properties.Resources.ShoeDepthShouldBeLessThanOrEqualHoleDepth);
			}
			return null;
		}
		/// <summary>
		/// The top must lie strictly above the shoe, so a top equal to ShoeMD fails.
		/// </summary>
		public static ValidationResult Top(double value, ValidationContext context)
		{
			var column = context.ObjectInstance as CasingString;
			if (value >= column.ShoeMD)
			{
				return new ValidationResult(Properties.Resources.TopShouldBeLessThanShoeDepth);
			}
			return null;
		}

		public override CustomEFObject GetOwner()
		{
			return DrillingInterval;
		}

		/// <summary>
		/// A pipe is accepted only if its type is the casing system class and the hole size is
		/// strictly wider than its OD; an equal OD is rejected.
		/// </summary>
		public override bool AllowToUse(Pipe tool)
		{
			return tool.PipeType._SystemId == (long)SystemPipeClasses.Casing &&
			       DrillingInterval.HoleSize != null &&
			       DrillingInterval.HoleSize._Diameter > tool._OD;
		}
	}
}
