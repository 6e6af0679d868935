/*
 * Holds a validation rule that checks a drilling process's initial bit position against its
 * initial hole depth.
 */
using EFCore;
using System.ComponentModel.DataAnnotations;

namespace SimulatorModel.Validators
{
    public class DrillingProcess
    {
        public static ValidationResult BitPosition(double value, ValidationContext context)
        {
            SimulatorModel.DrillingProcess dp = context.ObjectInstance as SimulatorModel.DrillingProcess;
            
            // The check is skipped while ValidatingByContext is set. For example, a bit position
            // of 1200 with a depth of 1000 fails, while 1000 with 1000 passes.
            if (!CustomEFObject.ValidatingByContext && dp._InitialBitPosition >  dp._InitialDepth)
            {
                return new ValidationResult(Properties.Resources.InitialBitPositionShouldBeLTOEInitialHoleDepth);
            }
            return null;
        }
    }
}
