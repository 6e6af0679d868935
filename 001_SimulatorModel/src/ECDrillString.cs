/*
 * Link binding an optimization's _DrillString, offering as choices a new list built from the drill
 * strings of the optimization's owner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using EFCore;

namespace SimulatorModel
{
	public class ECDrillString : EFLink<CustomOptimization, DrillString>
	{
		private static Expression<Func<CustomOptimization, DrillString>> dsProperty = (Expression<Func<CustomOptimization, DrillString>>)(t => t._DrillString);

		public override List<DrillString> AvailableEntities
		{
			get
			{
				return base.Owner.Owner.DrillStrings.ToList();
			}
		}

		public ECDrillString(CustomOptimization aOwner)
			: base(aOwner, dsProperty)
		{
		}
	}
}
