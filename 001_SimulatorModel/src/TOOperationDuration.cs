/*
 * An operation duration owned by a TrippingOptimization, whose total adds the owner's connection
 * time to the base duration.
 */
using EFCore;
using System;
using System.Collections.Generic;

namespace SimulatorModel
{
    public class TOOperationDuration : CustomOperationBaseDuration<TrippingOptimization, TOOperationDuration>
    {
        public override TimeSpan Duration => base.Duration + Owner.GetConnectionTime();

        protected override IList<TOOperationDuration> GetDurations(CustomEFObject aOwner)
        {
            // Returns null when no owner is given.
            return (aOwner != null) ? ((aOwner as TrippingOptimization).Durations) : null;
        }
    }
}
