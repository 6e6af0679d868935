/*
 * Holds six rotational readings, one each at 600, 300, 200, 100, 6 and 3 rpm, stored as a complex
 * type inside an owning entity. Each reading has a mapped backing field and a NotMapped display
 * property whose setter goes through SetValue. The explicit IRPMData members map R600 to R3 onto
 * those display properties, so calculation code can read and write the readings through the
 * interface. Validation passes the whole object to Calculator.Rheology.Check.
 */
using System.Collections.Generic;
using EFCore;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using SimulatorModel.Properties;
using System.ComponentModel;
using EFCore.ValidationExt;
using CalcLibrary.Hydraulic;

namespace SimulatorModel
{
	[ComplexType]
	public class FannReadings : CustomEFObject, IRPMData, IValidatableObject
	{
		#region PROPERTIES
		[Browsable(false)]
		public double _Rpm600 { get; set; }
		[NotMapped]
		[DisplayNameRes(typeof(Resources), "At600rpm")]
		public double Rpm600
		{
			get { return _Rpm600; }
			set
			{
				SetValue(Rpm600, value,
					(v) =>
					{
						_Rpm600 = v;
					});
			}
		}
		public double _Rpm300 { get; set; }
		[NotMapped]
		[DisplayNameRes(typeof(Resources), "At300rpm")]
		public double Rpm300
		{
			get { return _Rpm300; }
			set
			{
				SetValue(Rpm300, value,
					(v) =>
					{
						_Rpm300 = v;
					});
			}
		}
		public double _Rpm200 { get; set; }
		[NotMapped]
		[DisplayNameRes(typeof(Resources), "At200rpm")]
		public double Rpm200
		{
			get { return _Rpm200; }
			set
			{
				SetValue(Rpm200, value,
					(v) =>
					{
						_Rpm200 = v;
					});
			}
		}
		public double _Rpm100 { get; set; }
		[NotMapped]
		[DisplayNameRes(typeof(Resources), "At100rpm")]
		public double Rpm100
		{
			get { return _Rpm100; }
			set
			{
				SetValue(Rpm100, value,
					(v) =>
					{
						_Rpm100 = v;
					});
			}
		}
		public double _Rpm6 { get; set; }
		[NotMapped]
		[DisplayNameRes(typeof(Resources), "At6rpm")]
		public double Rpm6
		{
			get { return _Rpm6; }
			set
			{
				SetValue(Rpm6, value,
					(v) =>
					{
						_Rpm6 = v;
					});
			}
		}
		[Browsable(false)]
		public double _Rpm3 { get; set; }
		[NotMapped]
		[DisplayNameRes(typeof(Resources), "At3rpm")]
		public double Rpm3
		{
			get { return _Rpm3; }
			set
			{
				SetValue(Rpm3, value,
					(v) =>
					{
						_Rpm3 = v;
					});
			}
		}
		/// <summary>
		/// These are explicit implementations, so they are reachable only through an IRPMData
		/// reference. Their setters assign the public properties, so writes made through the
		/// interface also pass through SetValue.
		/// </summary>
		double IRPMData.R600 { get { return this.Rpm600; } set { this.Rpm600 = value; } }
		double IRPMData.R300 { get { return this.Rpm300; } set { this.Rpm300 = value; } }
		double IRPMData.R200 { get { return this.Rpm200; } set { this.Rpm200 = value; } }
		double IRPMData.R100 { get { return this.Rpm100; } set { this.Rpm100 = value; } }
		double IRPMData.R6 { get { return this.Rpm6; } set { this.Rpm6 = value; } }
		double IRPMData.R3 { get { return this.Rpm3; } set { this.Rpm3 = value; } }
		#endregion
		#region IValidatableObject Members
		/// <summary>
		/// Returns an empty list when Check gives null or an empty string. Otherwise it returns one
		/// result carrying that message, with no member names attached.
		/// </summary>
		public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
		{
			List<ValidationResult> res = new List<ValidationResult>();
			var str = Calculator.Rheology.Check(this);
			if (!string.IsNullOrEmpty(str))
				res.Add(new ValidationResult(str));
			return res;
		}
		#endregion
	}
}
