/*
 * Hands the base duration class the Durations list of a DisplacementOptimization owner, and
 * returns null when no owner is given.
 */
using EFCore;

namespace SimulatorModel
{
    public class DispOptOperationDuration : CustomOperationBaseDuration<DisplacementOptimization, DispOptOperationDuration>
    {
        protected override System.Collections.Generic.IList<DispOptOperationDuration> GetDurations(CustomEFObject aOwner)
        {
            return aOwner == null ? null : (aOwner as DisplacementOptimization).Durations;
        }
    }
}
