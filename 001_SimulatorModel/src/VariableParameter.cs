/*
 * Holds one row of an interval's input matrix: a parameter kind with up to four optional trial
 * values, owned by an IntervalDrillingMap through its _InputMatrix list. The _ValueN fields keep
 * the stored numbers. Value1 to Value4, Min and Max convert them with GetMeasured and SetMeasured,
 * using a domain id chosen by the parameter kind. Kinds without a domain id skip the conversion.
 * TrippingHandler reads _Value1 to _Value4 by reflection, so those names are part of the contract.
 */
using EFCore;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;

namespace SimulatorModel
{
    public class VariableParameter : CustomEFObject, IValidatableObject, IPositional
    {
        public VariableParameter()
        {
            // Created in the constructor so that OwnerId and Owner always have an ownership helper
            // to delegate to.
            _Owner = new EFOwnership<IntervalDrillingMap, VariableParameter>(
                 this,
                 VariableParameter.ownerProperty,
                 VariableParameter.childsListProperty);
        }


        #region Domain
        [NotMapped]
        [Browsable(false)]
        public long domainId
        {
            get
            {
                // Only ROP, FlowRate and MudWeight have a domain id; every other kind returns -1,
                // and the accessors treat -1 as no conversion.
                switch (_Parameter)
                {
                    case VPType.ROP: return 16000; 
                    case VPType.FlowRate: return 17000;
                    case VPType.MudWeight: return 12000;                 
                    default: return -1;                   
                }
            }
        }
        #endregion

        #region ForeignKeys
        [Browsable(false)]
        [NotMapped]
        public EFOwnership<IntervalDrillingMap, VariableParameter> _Owner { get; set; }
        /// <summary>
        /// Together with childsListProperty, this tells EFOwnership how to reach the owner and the
        /// owner's list of rows.
        /// </summary>
        protected static Expression<System.Func<VariableParameter, IntervalDrillingMap>> ownerProperty = t => t.Owner;
        [Browsable(false)]
        public long? OwnerId
        {
            get
            { return _Owner.OwnerId; }
            set
            { _Owner.OwnerId = value; }
        }
        [Browsable(false)]
        public IntervalDrillingMap Owner
        {
            get
            { return _Owner.Owner; }
            set
            { _Owner.Owner = value; }
        }
        private static System.Func<IntervalDrillingMap, IList<VariableParameter>> childsListProperty = (IntervalDrillingMap t) => t._InputMatrix;

        #endregion

        [Browsable(false)]
        public VPType _Parameter { get; set; }
        /// <summary>
        /// This is a read-only view; only _Parameter is persisted and settable.
        /// </summary>
        [DisplayNameRes(typeof(Properties.Resources), "Parameter")]
        [NotMapped]
        public VPType Parameter
        {
            get
            {
                return _Parameter;
            }
        }
        #region Values

        #region Value1
        [Browsable(false)]
        public double? _Value1 { get; set; }
        [DisplayNameRes(typeof(Properties.Resources), "Value1")]
        [NotMapped]
        public double? Value1
        {
            get
            {              
                if (domainId <= 0) return _Value1; 
                return GetMeasured(_Value1, domainId);               
            }
            // When a value is given and the kind has a domain, SetMeasured receives the stored
            // value (or the new value minus 1 if none is stored), the new value and a writer for
            // _Value1. Setting null, or a kind without a domain, goes through SetValue with the
            // current Value1.
            set
            {
                if (value.HasValue && domainId > 0) 
                SetMeasured(_Value1.HasValue ? _Value1.Value : (value.Value - 1), value.Value, v => _Value1 = v, domainId);                    
                else
                SetValue(Value1, value, v => _Value1 = v);
            }
        }
        #endregion
        #region Value2
        [Browsable(false)]
        public double? _Value2 { get; set; }
        [DisplayNameRes(typeof(Properties.Resources), "Value2")]
        [NotMapped]
        public double? Value2
        {
            get
            {
                if (domainId <= 0) return _Value2;
                return GetMeasured(_Value2, domainId);
            }
            // Uses the same conversion and storage rules as Value1.
            set
            {
                if (value.HasValue && domainId > 0) 
                  SetMeasured(_Value2.HasValue ? _Value2.Value : (value.Value - 1), value.Value, v => _Value2 = v, domainId);               
                else
                    SetValue(Value2, value, v => _Value2 = v);
            }
        }
        #endregion
        #region Value3
        [Browsable(false)]
        public double? _Value3 { get; set; }
        [DisplayNameRes(typeof(Properties.Resources), "Value3")]
        [NotMapped]
        public double? Value3
        {
            get
            {
                if (domainId <= 0) return _Value3;
                return GetMeasured(_Value3, domainId);               
            }
            // Uses the same conversion and storage rules as Value1.
            set
            {
                if (value.HasValue && domainId > 0) 
                    SetMeasured(_Value3.HasValue ? _Value3.Value : (value.Value - 1), value.Value, v => _Value3 = v, domainId);                    
                else
                    SetValue(Value3, value, v => _Value3 = v);
            }
        }
        #endregion
        #region Value4
        [Browsable(false)]
        public double? _Value4 { get; set; }
        [DisplayNameRes(typeof(Properties.Resources), "Value4")]
        [NotMapped]
        public double? Value4
        {
            get
            {
                if (domainId <= 0) return _Value4;
                return GetMeasured(_Value4, domainId);
            }
            // Uses the same conversion and storage rules as Value1.
            set
            {
                if (value.HasValue && domainId > 0) 
                    SetMeasured(_Value4.HasValue ? _Value4.Value : (value.Value - 1), value.Value, v => _Value4 = v, domainId);
                else
                    SetValue(Value4, value, v => _Value4 = v);
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// The persisted order within the owner's matrix.
        /// </summary>
        [Browsable(false)]
        public int _Position { get; set; }
        [NotMapped]
        public int Position
        {
            get
            {
                return _Position;
            }
            // The setter does not write _Position; it asks the owner's InputMatrix to reorder, so
            // Owner must be set.
            set
            {
                Owner.InputMatrix.ChangePosition(this, value);
            }
        }

        public string DisplayName
        {
            // Combines the parameter's display name with the current unit symbol for its domain.
            get { return CalcLibrary.EnumDescriptionConverter.GetName(Parameter) + ", " + Context.GetCurrentOUMSymbol(domainId); }
        }

        /// <summary>
        /// Always returns an empty list, so validation never fails.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            var result = new List<ValidationResult>();
            return result;
        }

        /// <summary>
        /// Returns converted values with nulls dropped, so positions shift. For example, Value1=10,
        /// Value2=null, Value3=12 gives two elements, the converted 10 and 12.
        /// </summary>
        public double[] GetValues()
        {            
            return new double?[] { Value1, Value2, Value3, Value4 }.Where(t => t.HasValue).Select(t => t.Value).ToArray();
        }

        /// <summary>
        /// The index is 1-based and the result is the stored value without conversion; an index
        /// outside 1 to 4 throws IndexOutOfRangeException.
        /// </summary>
        public double? GetValue(int index)
        {
            return new double?[] { _Value1, _Value2, _Value3, _Value4 }[index - 1];
        }


        #region MinMax
        [Browsable(false)]
        public double? _Min
        {
            get
            {
                // Works on stored values; for example, 3, null, 1.5, null gives 1.5, and all-null
                // gives null.
                var values = new double?[] { _Value1, _Value2, _Value3, _Value4 }.Where(t => t.HasValue).Select(t => t.Value);
                if (values.Count() > 0)
                {
                    return values.Min();

                }
                return null;
            }
        }

        /// <summary>
        /// The stored minimum, converted when the kind has a domain.
        /// </summary>
        public double? Min
        {
            get
            {
                if (domainId <= 0) return _Min;
                return GetMeasured(_Min, domainId);
            }
        }
        [Browsable(false)]
        public double? _Max
        {
            get
            {
                // Same rules as _Min: for example, 3, null, 1.5 gives 3, and all-null gives null.
                var values = new double?[] { _Value1, _Value2, _Value3, _Value4 }.Where(t => t.HasValue).Select(t => t.Value);
                if (values.Count() > 0)
                {
                    return values.Max();

                }
                return null;
            }
        }

        public double? Max
        {
            get
            {
                if (domainId <= 0) return _Max;
                return GetMeasured(_Max, domainId);
            }
        }
        #endregion
    }
}
