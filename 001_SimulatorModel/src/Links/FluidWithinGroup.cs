using EFCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace SimulatorModel.Links
{
	/// <summary>
	/// A link to a fluid of the catalogue that may only take fluids of the given groups
	/// (any fluid when no group is given).
	/// </summary>
	public class FluidWithinGroup<T> : EFLink<T, Fluid> where T : CustomEFObject
	{
		readonly long[] groupIds;

		public FluidWithinGroup(T aOwner, Expression<Func<T, Fluid>> aProperty, params long[] aGroupIds) : base(aOwner, aProperty)
		{
			groupIds = aGroupIds;
		}

		/// <summary>The fluids of the context that belong to one of the groups.</summary>
		public override List<Fluid> AvailableEntities
		{
			get
			{
				var fluids = base.AvailableEntities;
				return groupIds == null || groupIds.Length == 0
					? fluids
					: fluids.Where(t => t._FluidGroupId.HasValue && groupIds.Contains(t._FluidGroupId.Value)).ToList();
			}
		}
	}
}
