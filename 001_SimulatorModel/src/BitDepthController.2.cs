/*
 * Checks that a bit depth lies between zero and the bottom-hole measured depth of the inspected
 * optimization, and reports a warning when it does not. The depth is read through a getter
 * delegate. When a setter delegate is also given, Check clamps an out-of-range depth to the nearer
 * bound and writes it back, and Description then names the value used instead. The static
 * validation method converts the entered value to source units and runs a check with no setter, so
 * it only reports.
 */
using CalcLibrary.Hydraulic;
using EFCore;
using System;
using System.ComponentModel.DataAnnotations;

namespace SimulatorModel
{
    #region BitDepthController

    public class BitDepthController : CustomErrorController
    {
        #region Properties
        private CustomOptimization inspectedObject;

        private Func<double> bitDepthGetter;

        private Action<double> bitDepthSetter;

        private double bitDepth;

        #endregion

        #region Constructor

        public BitDepthController(CustomOptimization aInspectedObject, Func<double> aBitDepthGetter, Action<double> aBitDepthSetter)
        {
            inspectedObject = aInspectedObject;
            bitDepthGetter = aBitDepthGetter;
            bitDepthSetter = aBitDepthSetter;
        }
        #endregion

        public override int Code
        {
            // Offset 2 from the shared base code identifies this warning among the extra
            // simulation errors.
            get { return SimulationError.InitialExtraCode + 2; }
        }

        public override string Description
        {
            get
            {
                var res = string.Format(Properties.Resources.ValueOfFIeldInsideRange_F4,
                    Properties.Resources.BitDepth, 0, inspectedObject.BottomHoleMD, Domain.GetCurrentOUMSymbol(null, 1000));

                // The substitution sentence is added only when a setter exists, because only then
                // does Check store a replacement in the bitDepth field.
                if (bitDepthSetter != null)
                {
                    res += ". ";
                    res += string.Format(Properties.Resources.InsteadWillBeUsed_F2,
                            inspectedObject.GetMeasured(bitDepth, 1000), Domain.GetCurrentOUMSymbol(null, 1000));
                }

                return res;
            }
        }

        public override SEType ErrorType
        {
            get { return SEType.Warning; }
        }

        public override string Id
        {
            get { return "TMT"; }
        }

        public override bool Check()
        {
            var minDepth = 0.0;
            var maxDepth = inspectedObject._BottomHoleMD;

            // This local hides the field, which keeps the clamped value for Description, so
            // Description shows the substitute only after Check has run.
            var bitDepth = this.bitDepthGetter();
            var depthIsCorrect = bitDepth >= minDepth && bitDepth <= maxDepth;

            if (!depthIsCorrect && bitDepthSetter != null)
            {
                // An incorrect depth here is either below zero, which becomes 0, or beyond the
                // bottom hole, which becomes that depth; e.g. bottom 3000 and entered 3500 gives
                // 3000.
                if (bitDepth <= minDepth)
                    this.bitDepth = 0;
                else
                    this.bitDepth = maxDepth;

                bitDepthSetter(this.bitDepth);
            }

            // The result reflects the value as read, so it is false even after clamping.
            return depthIsCorrect;
        }
        #region Validations

        public static ValidationResult BitDepthValidation(double value, ValidationContext context)
        {
            var obj = context.ObjectInstance as CustomOptimization;

            // Converted so the comparison uses the same units as _BottomHoleMD.
            value = UnitSystem.ToSource(value, SimulatorContext.DomainIds.DepthAndLength);

            BitDepthController checker = new BitDepthController(obj, () => value, null);

            if (!checker.Check())
                return new ValidationResult(checker.Description);

            // Returning null means success, the same as ValidationResult.Success.
            return null;
        }
        #endregion
    }

    #endregion
}
