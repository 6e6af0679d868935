/*
 * Warning check that a bit depth lies between zero and the inspected optimization's bottom-hole
 * measured depth. Check reads the depth through a getter. When a setter was supplied, it clamps an
 * out-of-range depth to the nearer bound, writes it back and keeps it so that Description can name
 * the value used instead. BitDepthValidation builds a controller with no setter for attribute
 * validation and first converts the entered value to source units.
 */
using System;
using System.ComponentModel.DataAnnotations;
using EFCore;
using SimulatorModel.Properties;

namespace SimulatorModel
{
	public class BitDepthController : CustomErrorController
	{
		private CustomOptimization inspectedObject;

		private Func<double> bitDepthGetter;

		private Action<double> bitDepthSetter;

		private double bitDepth;

		public override int Code
		{
			get
			{
				return SimulationError.InitialExtraCode + 2;
			}
		}

		public override string Description
		{
			get
			{
				string text = string.Format(Resources.ValueOfFIeldInsideRange_F4, Resources.BitDepth, 0, inspectedObject.BottomHoleMD, Domain.GetCurrentOUMSymbol(null, 1000L));
				if (bitDepthSetter != null)
				{
					text += ". ";
					text += string.Format(Resources.InsteadWillBeUsed_F2, inspectedObject.GetMeasured(bitDepth, 1000L), Domain.GetCurrentOUMSymbol(null, 1000L));
				}
				return text;
			}
		}

		public override SEType ErrorType
		{
			get
			{
				return SEType.Warning;
			}
		}

		public override string Id
		{
			get
			{
				return "TMT";
			}
		}

		public BitDepthController(CustomOptimization aInspectedObject, Func<double> aBitDepthGetter, Action<double> aBitDepthSetter)
		{
			inspectedObject = aInspectedObject;
			bitDepthGetter = aBitDepthGetter;
			bitDepthSetter = aBitDepthSetter;
		}

		public override bool Check()
		{
			double minDepth = 0.0;
			double maxDepth = inspectedObject._BottomHoleMD;
			double depth = bitDepthGetter();
			bool inRange = depth >= minDepth && depth <= maxDepth;
			if (!inRange && bitDepthSetter != null)
			{
				// Example: with a bottom hole of 3000, a depth of -5 becomes 0 and a depth of 3200
				// becomes 3000.
				bitDepth = ((depth <= minDepth) ? 0.0 : maxDepth);
				bitDepthSetter(bitDepth);
			}
			return inRange;
		}

		public static ValidationResult BitDepthValidation(double value, ValidationContext context)
		{
			CustomOptimization inspectedObject = context.ObjectInstance as CustomOptimization;
			// Converted so that it compares with _BottomHoleMD in stored units.
			value = UnitSystem.ToSource(value, 1000L);
			BitDepthController controller = new BitDepthController(inspectedObject, () => value, null);
			if (!controller.Check())
			{
				return new ValidationResult(controller.Description);
			}
			// Null tells the validation framework that the value passed.
			return null;
		}
	}
}
