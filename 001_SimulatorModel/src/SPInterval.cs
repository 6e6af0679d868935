/*
 * Links a simulation process to one drilling interval stored through its _Interval property. The
 * choices offered are the owner project's DrilledIntervals list, exactly as the project returns
 * it.
 */
using EFCore;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace SimulatorModel
{
    public class SPInterval : EFLink<SimulationProcess, DrillingInterval>
    {
        public SPInterval(SimulationProcess aOwner)
            : base(aOwner, intervalProperty)
        {
        }

        public override List<DrillingInterval> AvailableEntities
        {
            get
            {
                return Owner.Project.DrilledIntervals;
            }
        }

        private static Expression<System.Func<SimulationProcess, DrillingInterval>> intervalProperty = t => t._Interval;
    }
}
