/*
 * Stores one double whose shown value and name depend on an optional measurement domain. With a
 * domain id, Value converts through GetMeasured and SetMeasured and Name gains the unit symbol.
 * With the default -1, the raw value is used unchanged. Subclasses choose the domain by calling
 * the id constructor.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using EFCore;

namespace SimulatorModel
{
    [Table("DTDS_SingleDouble")]
    public class SingleDoubleDTDS : DTDataSection
    {
        /// <summary>
        /// -1 marks no domain; any other value is passed to the conversion and unit-symbol calls.
        /// </summary>
        long domainId = -1;

        public SingleDoubleDTDS()
        {
        }

        public SingleDoubleDTDS(long aDomainId)
        {
            domainId = aDomainId;
        }

        [Browsable(false)]
        public double _Value { get; set; }

        [NotMapped]
        public virtual double Value
        {
            get
            {
                return domainId != -1 ? GetMeasured(_Value, domainId) : _Value;
            }
            set
            {
                if (domainId == -1)
                    SetValue(Value, value, x => _Value = x);
                else
                    SetMeasured(Value, value, x => _Value = x, domainId);
            }
        }

        public override string Description
        {
            get
            {
                return Value.ToString();
            }
        }

        public override string Name
        {
            get
            {
                string name = base.Name;
                if (domainId == -1)
                    return name;
                string oum = Domain.GetCurrentOUMSymbol(Context, domainId);
                // Joins the name and the symbol with a comma and a space; an empty or null symbol
                // leaves the name alone.
                return !string.IsNullOrEmpty(oum) ? string.Format("{0}, {1}", name, oum) : name;
            }
        }
    }
}
