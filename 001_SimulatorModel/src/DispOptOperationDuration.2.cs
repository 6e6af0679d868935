/*
 * Gives a displacement-optimization stage its list of durations by reading the owner's Durations
 * collection.
 */
using CalcLibrary;
using EFCore;
using SimulatorModel.Properties;
using MathNet.Numerics.LinearAlgebra.Double;
using System.Collections.Generic;
using System.Data.Entity;

namespace SimulatorModel
{
    /// <summary>
    /// Этап оптимальной закачки – продавок
    /// </summary>
    public class DispOptOperationDuration : CustomOperationBaseDuration<DisplacementOptimization, DispOptOperationDuration>
    {

        protected override IList<DispOptOperationDuration> GetDurations(CustomEFObject aOwner)
        {
            // A null owner yields null; the as-cast assumes that any non-null owner is a
            // DisplacementOptimization.
            if (aOwner != null)
                return (aOwner as DisplacementOptimization).Durations;

            return null;
        }

    }
}
