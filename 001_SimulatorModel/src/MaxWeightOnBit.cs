/*
 * Declares a data section that holds a single double value; its base class is constructed with the
 * id 18000.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using EFCore;

namespace SimulatorModel
{
	[DisplayNameRes(typeof(Properties.Resources), "MaxWeightOnBit")]
	[DescriptionRes(typeof(Properties.Resources), "MaxWeightOnBitDesc")]
	[Applicability(5000)]
	[Applicability(9000)]
	public class MaxWeightOnBit : SingleDoubleDTDS
	{
		public MaxWeightOnBit()
			: base(18000) { }
	}
}
