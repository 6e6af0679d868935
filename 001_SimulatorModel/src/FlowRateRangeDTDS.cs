/*
 * Operating flow rate range: a ValueRangeDTDS whose From and To convert through measurement domain
 * 17000.
 */
using EFCore;
using SimulatorModel.Properties;
/// <summary>
/// TDS about Operating Flow Rate Ranges
/// </summary>
namespace SimulatorModel
{
    [DisplayNameRes(typeof(Resources), "OperatingFlowRateRange")]
    [DescriptionRes(typeof(Resources), "OperatingFlowRateRangeDesc")]
    [Applicability(5000)]
    [Applicability(9000)]
    [Applicability(6000)]
	public class FlowRateRangeDTDS : ValueRangeDTDS
	{
		public FlowRateRangeDTDS() : base(17000)
		{
		}
	}
}
