/*
 * Mass per length held as one SingleDoubleDTDS value converted through measurement domain 6000, so
 * its Name carries that domain's current unit symbol.
 */
using SimulatorModel.Properties;
using EFCore;
/// <summary>
/// TDS about mass per length
/// </summary>
namespace SimulatorModel
{
    [DisplayNameRes(typeof(Resources), "MassPerLength")]
    [DescriptionRes(typeof(Resources), "MassPerLengthDesc")]
    [Applicability(1000)]
    [Applicability(7000)]
    [Applicability(4000)]
    [Applicability(3000)]
    [Applicability(2000)]
    [Applicability(8000)]
    [Applicability(15000)]
	public class MassPerLengthDTDS : SingleDoubleDTDS
    {
        public MassPerLengthDTDS() : base(6000)
        {
        }
    }
}
