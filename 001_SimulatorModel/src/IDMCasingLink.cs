/*
 * Links an IntervalDrillingMap to its _Casing drill string. The candidates are the owner's drill
 * strings whose _ColumnType is CasingString, and each read builds a new list.
 */
using EFCore;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace SimulatorModel
{
    public class IDMCasingLink : EFLink<IntervalDrillingMap, DrillString> 
    {
        public IDMCasingLink(IntervalDrillingMap aOwner) : base(aOwner, dsProperty) { }

        public override List<DrillString> AvailableEntities { get { return Owner.Owner.DrillStrings.Where(t => t._ColumnType == ColumnType.CasingString).ToList(); } }

	    private static System.Linq.Expressions.Expression<Func<IntervalDrillingMap, DrillString>> dsProperty = t => t._Casing;

    }
}
