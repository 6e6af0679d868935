/*
 * Keeps numeric ranges whose persisted fields hold raw values, while the public properties pass
 * them through GetMeasured and SetMeasured with the range's domainId. IterationRange steps through
 * values, counts steps, reports progress and validates its bounds. It can also search for an upper
 * bound with a verification function and then pick a rounded step. Range adds an inclusive
 * containment test, and ValueRange adds a current value that is not stored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using EFCore;
using EFCore.ValidationExt;

namespace SimulatorModel
{
    /// <summary>
    /// Range of iteration.
    /// </summary>
    [ComplexType]
    public class IterationRange : CustomEFObject, IValidatableObject
    {
        /// <summary>
        /// Domain id used by GetMeasured and SetMeasured for From, To and Step; owners set it when
        /// they create the range.
        /// </summary>
        public long domainId;

        [NotMapped, Browsable(false)]
        internal CustomEFObject _Owner { get; set; }

        public override CustomEFObject GetOwner()
        {
            return _Owner;
        }

        [Browsable(false)]
        public double _From { get; set; }

        /// <summary>
        /// From.
        /// </summary>
        [NotMapped]
        [RangeAttribute(0.0, double.MaxValue)]
        [DisplayNameRes(typeof(Properties.Resources), "From")]
        public double From { get { return GetMeasured(_From, domainId);  }
            set { SetMeasured(From, value, v => _From = v, domainId); }
        }

        [Browsable(false)]
        public double _To { get; set; }

        /// <summary>
        /// To.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "To")]
        public double To { get { return GetMeasured(_To, domainId); }
            set { SetMeasured(To, value, v => _To = v, domainId); }
        }

        [Browsable(false)]
        public double _Step { get; set; }

        /// <summary>
        /// Step.
        /// </summary>
        [NotMapped]
        [GreaterThan(0.0)]
        [DisplayNameRes(typeof(Properties.Resources), "Step")]
        public double Step { get { return GetMeasured(_Step, domainId); }
            set { SetMeasured(Step, value, v => _Step = v, domainId); }
        }

        public IterationRange()
            : base()
        { }
        
        /// <summary>
        /// Works on raw values in either bound order: it starts at the smaller bound, adds
        /// aIterationNumber steps and clamps to the larger bound. For example, From 10, To 0 and
        /// Step 3 give 6 at iteration 2, and 12 clamped to 10 at iteration 4.
        /// </summary>
        public double GetIterationValue(int aIterationNumber)
        {
            double lIterationValue = Math.Min(_From, _To) + aIterationNumber * _Step;
            double lMax = Math.Max(_From, _To);
            return Math.Min(lIterationValue, lMax);
        }

        /// <summary>
        /// Counts points including both ends and rounds a partial last step up: From 0, To 10 and
        /// Step 3 give Ceiling(3.33) + 1 = 5.
        /// </summary>
        public int IterationsCount()
        {
            return Convert.ToInt32(Math.Ceiling(Math.Abs(_To - _From) / _Step)) + 1;
        }

        /// <summary>
        /// When a parent object is validated, the range is read from the parent property named by
        /// the first dot-separated part of MemberName. It returns null, meaning success, only when
        /// measured To is greater than From.
        /// </summary>
        public static ValidationResult ToLessThanFrom(double value, ValidationContext context)
        {
            IterationRange lRange = context.ObjectInstance as IterationRange;
            if (lRange == null)
            {
                lRange = context.ObjectType.GetProperty(context.MemberName.Split('.').FirstOrDefault()).GetValue(context.ObjectInstance, null) as IterationRange;
            }
            if (lRange.From >= lRange.To)
            {
                return new ValidationResult(Properties.Resources.ToShouldBeGreaterThanFrom);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Finds the largest value aVerification accepts: a positive result means grow, a negative
        /// result means too large, and zero stops the search. The step doubles until the first
        /// negative result, after which the multiplier stays 0.5 and the step halves until it is
        /// 0.001 or less. From 10 this gives 30, 70, then (negative) 50, then 60.
        /// </summary>
        public void Calculate(double lInitialMax, Func<double, int> aVerification, int lNumberOfIterations)
        {
            double lStep = lInitialMax;
            double lMultiplier = 2;
            while (lStep > 0.001)
            {
                int lResult = aVerification(lInitialMax);
                if (lResult == 0)
                {
                    break;
                }
                else if (lResult < 0)
                {
                    lMultiplier = 0.5;
                    lStep *= lMultiplier;
                    lInitialMax -= lStep;
                }
                else
                {
                    lStep *= lMultiplier;
                    lInitialMax += lStep;
                }
            }
            From = 0;
            // If the final value still fails, To steps back by the last step.
            if (aVerification(lInitialMax) < 0)
            {
                To = lInitialMax - lStep;
            }
            else
            {
                To = lInitialMax;
            }
            // Rounds the raw step up to the next 2.5, 5 or 10 times its power of ten: 60 / 50 =
            // 1.2 gives 2.5, and an exact 10 gives 25, because the match must be strictly greater.
            lStep = lInitialMax / lNumberOfIterations;
            double[] multipliers = new double[] { 2.5, 5, 10 };
            lMultiplier = Math.Pow(10, Math.Floor(Math.Log10(lStep)));
            lStep = multipliers.FirstOrDefault(t => t * lMultiplier > lStep) * lMultiplier;
            Step = lStep;
        }

        /// <summary>
        /// Same rounding, but based on measured To alone, with From ignored.
        /// </summary>
        public static double GetStepSize(IterationRange aRange, int aNumberOfIterations)
        {
            double lStep = aRange.To / aNumberOfIterations;
            double[] multipliers = new double[] { 2.5, 5, 10 };
            double lMultiplier = Math.Pow(10, Math.Floor(Math.Log10(lStep)));
            lStep = multipliers.FirstOrDefault(t => t * lMultiplier > lStep) * lMultiplier;
            return lStep;
        }

        public static double GetStepSize(double aFrom, double aTo, int aNumberOfIterations)
        {
            double lStep = (aTo - aFrom) / aNumberOfIterations;
            double[] multipliers = new double[] { 2.5, 5, 10 };
            double lMultiplier = Math.Pow(10, Math.Floor(Math.Log10(lStep)));
            lStep = multipliers.FirstOrDefault(t => t * lMultiplier > lStep) * lMultiplier;
            return lStep;
        }

        public int Progress(double aValue)
        {
            double lMin = Math.Min(_From, _To);
            double lMax = Math.Max(_From, _To);
            // Floored percent from the smaller to the larger raw bound: bounds 0 and 60 with a
            // value of 45 give 75, and values past the end give more than 100.
            return (int)Math.Floor((aValue - lMin) / (lMax - lMin) * 100);
        }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            List<ValidationResult> lResults = new List<ValidationResult>();
            // Object-level check only, skipped when ValidatingByContext is set: raw From and To
            // must differ.
            if (!ValidatingByContext && String.IsNullOrEmpty(validationContext.MemberName) && _To == _From)
            {
                lResults.Add(new ValidationResult(String.Format(Properties.Resources.ValuesMustBeDifferent_F1, Properties.Resources.From + ", " + Properties.Resources.To)));
            }
            return lResults;
        }
    }

    [ComplexType]
    public class Range : CustomEFObject
    {
        public long domainId;

        [Browsable(false)]
        public double _Min { get; set; }

        /// <summary>
        /// From.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "From")]
        public double Min { get { return GetMeasured(_Min, domainId); }
            set { SetMeasured(Min, value, v => _Min = v, domainId); }
        }

        [Browsable(false)]
        public double _Max { get; set; }

        /// <summary>
        /// To.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "To")]
        public double Max { get { return GetMeasured(_Max, domainId); }
            set { SetMeasured(Max, value, v => _Max = v, domainId); }
        }

        public bool ValueInsideRange(double aValue)
        {
            // Inclusive on both ends, and it compares raw values, not measured ones.
            return aValue >= _Min && aValue <= _Max;
        }

        public Range()
            : base()
        { }
    }

    [ComplexType]
    public class ValueRange : Range
    {
        /// <summary>
        /// Not mapped, so unlike _Min and _Max the current value is not stored.
        /// </summary>
        [NotMapped]
        public double _Value { get; set; }

        [NotMapped]
        public double Value
        {
            get { return GetMeasured(_Value, domainId); }
            set { SetMeasured(Value, value, v => _Value = v, domainId); }
        }

        public ValueRange()
            : base()
        { }
    }
}
