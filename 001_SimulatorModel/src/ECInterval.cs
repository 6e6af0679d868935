/*
 * Link binding an optimization's _Interval to a DrillingInterval, offering as choices the drilled
 * intervals of the optimization's owner's owner.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using EFCore;

namespace SimulatorModel
{
	public class ECInterval : EFLink<CustomOptimization, DrillingInterval>
	{
		private static Expression<Func<CustomOptimization, DrillingInterval>> intervalProperty = (Expression<Func<CustomOptimization, DrillingInterval>>)(t => t._Interval);

		public override List<DrillingInterval> AvailableEntities
		{
			get
			{
				return base.Owner.Owner.DrilledIntervals;
			}
		}

		public ECInterval(CustomOptimization aOwner)
			: base(aOwner, intervalProperty)
		{
		}
	}
}
