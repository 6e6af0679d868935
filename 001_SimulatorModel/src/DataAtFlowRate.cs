/*
 * Stored flow-rate row whose constructor links it to a BitJetsOptimization and registers it in
 * that owner's DataByFlowRate list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using EFCore;
using SimulatorModel.Properties;

namespace SimulatorModel
{
	public class DataAtFlowRate : CustomDataAtFlowRate<DataAtFlowRate>
	{
		public DataAtFlowRate()
		{
			_Owner = new EFOwnership<BitJetsOptimization, DataAtFlowRate>(this, ownerProperty, (Func<BitJetsOptimization, IList<DataAtFlowRate>>)((BitJetsOptimization t) => t.DataByFlowRate));
		}
	}
}
