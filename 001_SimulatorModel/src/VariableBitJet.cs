/*
 * One nozzle size with its quantity, created when a flow rate's variable area is split into
 * nozzles. The constructor ties it through EFOwnership to an ActiveDataAtFlowRate and that row's
 * Nozzles list, and OwnerId and Owner forward to that link.
 */
using System;
using System.Linq.Expressions;
using EFCore;
using SimulatorModel.Properties;

namespace SimulatorModel
{
	public class VariableBitJet : CustomBitJet
	{
		public EFOwnership<ActiveDataAtFlowRate, VariableBitJet> _Owner { get; private set; }

		public long? OwnerId
		{
			get
			{
				return _Owner.OwnerId;
			}
			set
			{
				_Owner.OwnerId = value;
			}
		}

		public ActiveDataAtFlowRate Owner
		{
			get
			{
				return _Owner.Owner;
			}
			set
			{
				_Owner.Owner = value;
			}
		}

		/// <summary>
		/// Static, so it is initialized before any constructor runs and uses it.
		/// </summary>
		private static Expression<Func<VariableBitJet, ActiveDataAtFlowRate>> ownerProperty = (Expression<Func<VariableBitJet, ActiveDataAtFlowRate>>)(t => t.Owner);

		public VariableBitJet()
		{
			_Owner = new EFOwnership<ActiveDataAtFlowRate, VariableBitJet>(this, ownerProperty, (Func<ActiveDataAtFlowRate, System.Collections.Generic.IList<VariableBitJet>>)((ActiveDataAtFlowRate t) => t.Nozzles));
		}
	}
}
