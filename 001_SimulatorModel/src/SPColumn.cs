/*
 * Links a simulation process to one drill string stored through its _Column property. The drill
 * strings offered for selection are the owner project's drill strings, copied into a new list on
 * each read.
 */
using EFCore;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace SimulatorModel
{
    public class SPColumn : EFLink<SimulationProcess, DrillString>
    {
        public SPColumn(SimulationProcess aOwner)
            : base(aOwner, dsProperty)
        {
        }

        public override List<DrillString> AvailableEntities
        {
            get
            {
                return Owner.Project.DrillStrings.ToList();
            }
        }

        private static Expression<System.Func<SimulationProcess, DrillString>> dsProperty = t => t._Column;
  }
}
