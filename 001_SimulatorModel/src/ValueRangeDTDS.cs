/*
 * Stores a From–To pair converted through the measurement domain given to the constructor.
 * Description shows the converted bounds, and Name appends the domain's unit symbol when one is
 * found. DomainId is not mapped, so it comes only from a subclass constructor; the parameterless
 * constructor leaves it 0.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using CalcLibrary;
using EFCore;
using SimulatorModel.Properties;
/// <summary>
/// TDS about value range
/// </summary>
namespace SimulatorModel
{
	[Table("DTDS_ValueRange")]
	public class ValueRangeDTDS : DTDataSection
	{
        public ValueRangeDTDS()
        {
        }

        public ValueRangeDTDS(long aDomainId) : this()
        {
            DomainId = aDomainId;
        }

        [Browsable(false)]
        [NotMapped]
	    public long DomainId { get; private set; }

		[Browsable(false)]
		public double _From { get; set; }

        [NotMapped]
		[DisplayNameRes(typeof(Resources), "From")]
		public double From
		{
			get
			{
                return GetMeasured(_From, DomainId);
			}
			set
			{
                // SetMeasured gets the current converted From as the old value and stores the raw
                // result in _From.
                SetMeasured(From, value, x => _From = x, DomainId);
			}
		}
		
		[Browsable(false)]
		public double _To { get; set; }
		
        [NotMapped]
		[DisplayNameRes(typeof(Resources), "To")]
		public double To
		{
			get
			{
				return GetMeasured(_To, DomainId);
			}
			set
			{
                SetMeasured(To, value, x => _To = x, DomainId);
			}
		}

		public override string Description
		{
			get
			{
                // Both bounds appear in the current unit, joined by a hyphen, for example "2 - 5".
                return string.Format("{0} - {1}", From, To);
			}
		}

        public override string Name
        {
            get
            {
                string name = base.Name;
                // Unlike SingleDoubleDTDS, the symbol is always looked up, even while DomainId is
                // still 0.
                string oum = Domain.GetCurrentOUMSymbol(Context, DomainId);
                return !string.IsNullOrEmpty(oum) ? string.Format("{0}, {1}", name, oum) : name;
            }
        }
	}  
}
