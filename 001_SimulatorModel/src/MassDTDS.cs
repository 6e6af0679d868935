/*
 * A single mass value: a SingleDoubleDTDS whose Value and the unit symbol in its Name come from
 * measurement domain 33000.
 */
using SimulatorModel.Properties;
using EFCore;
/// <summary>
/// TDS about masses
/// </summary>
namespace SimulatorModel
{
    [DisplayNameRes(typeof(Resources), "Mass")]
    [DescriptionRes(typeof(Resources), "MassTDSDesc")]
    [Applicability(5000)]
    [Applicability(9000)]
    [Applicability(6000)]
    [Applicability(11000)]
    [Applicability(10000)]
    [Applicability(12000)]
    [Applicability(14000)]
    [Applicability(13000)]
	public class MassDTDS : SingleDoubleDTDS
    {
        public MassDTDS() : base(33000)
        {
        }
    }
}
