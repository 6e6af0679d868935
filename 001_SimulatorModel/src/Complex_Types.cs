/*
 * Holds small complex-type value objects embedded in their owners' tables: a stepped iteration
 * range, a min/max range and a range with a current value. Each converts its stored fields through
 * GetMeasured/SetMeasured using the domainId set by its owner. IterationRange also carries the
 * stepping arithmetic, a search that finds an upper bound from a sign-returning probe, step-size
 * rounding and validation rules.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using EFCore;
using EFCore.ValidationExt;
using SimulatorModel.Properties;

namespace SimulatorModel
{
    #region IterationRange

    [ComplexType]
    public class IterationRange : CustomEFObject, IValidatableObject
    {
        /// <summary>
        /// Unit domain for From, To and Step; the owner sets it, as BitJetsOptimization does in its
        /// field initializer.
        /// </summary>
        public long domainId;

        public IterationRange() : base()
        { }

        [NotMapped]
        [Browsable(false)]
        internal new CustomEFObject _Owner { get; set; }

        public override CustomEFObject GetOwner()
        {
            return _Owner;
        }

        #region From

        [Browsable(false)]
        public double _From { get; set; }

        [NotMapped]
        [Range(0, Double.MaxValue)]
        [DisplayNameRes(typeof(Resources), "From")]
        public double From
        {
            get { return GetMeasured(_From, domainId); }
            set { SetMeasured(From, value, (v) => _From = v, domainId); }
        }

        #endregion

        #region To

        [Browsable(false)]
        public double _To { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "To")]
        public double To
        {
            get { return GetMeasured(_To, domainId); }
            set { SetMeasured(To, value, (v) => _To = v, domainId); }
        }

        #endregion

        #region Step
        
        [Browsable(false)]
        public double _Step { get; set; }

        [NotMapped]
        [GreaterThan(0.0d)]
        [DisplayNameRes(typeof(Resources), "Step")]
        public double Step
        {
            get { return GetMeasured(_Step, domainId); }
            set { SetMeasured(Step, value, (v) => _Step = v, domainId); }
        }

        #endregion

        /// <summary>
        /// Counts up from the smaller bound and clamps at the larger one. For example, From 0, To
        /// 10 and Step 3 give 9 for iteration 3 and 10 (not 12) for iteration 4.
        /// </summary>
        public double GetIterationValue(int aIterationNumber)
        {
            var d = Math.Min(_From, _To) + aIterationNumber * _Step;
            var u = Math.Max(_From, _To);
            return Math.Min(d, u);
        }

        public int IterationsCount()
        {
            // Includes both ends. For 0 to 10 with Step 3, Ceiling(3.33) is 4, plus 1 gives 5
            // values: 0, 3, 6, 9, 10. It depends on Step being greater than zero, as its attribute
            // requires.
            return Convert.ToInt32(Math.Ceiling(Math.Abs(_To - _From) / _Step)) + 1;
        }

        /// <summary>
        /// Validation callback: it takes the range from the object being validated, or else reads
        /// the property named by the first segment of MemberName. Returning null means success.
        /// </summary>
        public static ValidationResult ToLessThanFrom(double value, ValidationContext context)
        {
            var lParent = context.ObjectInstance as IterationRange;
            if ((object)lParent == null)
                lParent = context.ObjectType.
                    GetProperty(context.MemberName.Split('.').FirstOrDefault()).GetValue(context.ObjectInstance, null)
                    as IterationRange;
            if (lParent.From >= lParent.To)
                return new ValidationResult(Resources.ToShouldBeGreaterThanFrom);
            return null;
        }

        /// <summary>
        /// The probe returns a positive value while the test value is too low and a negative value
        /// when it is too high. Steps double while the value is too low; after the first overshoot
        /// the multiplier stays at 0.5, so the search halves toward the boundary. For example,
        /// starting at 10 with the value low: step 20 gives 30, step 40 gives 70; then high: step
        /// 20 gives 50. The loop ends on an exact match or when the step is no more than 0.001.
        /// </summary>
        public void Calculate(double lInitialMax, Func<double, int> aVerification, int lNumberOfIterations)
        {
            double lStep = lInitialMax;
            double lMultiplier = 2;
            //Подбираем нужный диапазон
            while (lStep > 0.001)
            {
                int lVerification = aVerification(lInitialMax);
                if (lVerification == 0) //Если ошибки нет
                    break;
                else if (lVerification < 0)//Если давления очень много
                {
                    lMultiplier = 0.5;
                    lStep *= lMultiplier;
                    lInitialMax = lInitialMax - lStep;
                }
                else //Если давления мало
                {
                    lStep *= lMultiplier;
                    lInitialMax = lInitialMax + lStep;
                }
            }

            // From is always reset to 0, and To steps back one step if the final value still
            // overshoots.
            From = 0;
            if (aVerification(lInitialMax) < 0)
                To = lInitialMax - lStep;
            else
                To = lInitialMax;
            lStep = lInitialMax / lNumberOfIterations;
            double[] lStepDivisors = { 2.5, 5, 10 };
            // Rounds the raw step up to 2.5, 5 or 10 times its power of ten, taking the first that
            // is strictly greater. For example, 3.2 becomes 5, 0.7 becomes 1.0 and exactly 1
            // becomes 2.5.
            lMultiplier = Math.Pow(10, Math.Floor(Math.Log10(lStep)));
            lStep = lStepDivisors.
                FirstOrDefault(t => t * lMultiplier > lStep) * lMultiplier;
            Step = lStep;
        }

        public static double GetStepSize(IterationRange aRange, int aNumberOfIterations)
        {
            // Divides To alone, ignoring From. For example, To 120 over 50 iterations is 2.4,
            // which rounds to 2.5.
            var lStep = aRange.To / aNumberOfIterations;
            double[] lStepDivisors = { 2.5, 5, 10 };
            var lMultiplier = Math.Pow(10, Math.Floor(Math.Log10(lStep)));
            lStep = lStepDivisors.
                FirstOrDefault(t => t * lMultiplier > lStep) * lMultiplier;
            return lStep;
        }

        public static double GetStepSize(double aFrom, double aTo, int aNumberOfIterations)
        {
            var lStep = (aTo - aFrom) / aNumberOfIterations;
            double[] lStepDivisors = { 2.5, 5, 10 };
            var lMultiplier = Math.Pow(10, Math.Floor(Math.Log10(lStep)));
            lStep = lStepDivisors.
                FirstOrDefault(t => t * lMultiplier > lStep) * lMultiplier;
            return lStep;
        }

        /// <summary>
        /// Floored percentage of aValue between the bounds; for 0 to 200, a value of 50 gives 25.
        /// Values outside the bounds give results below 0 or above 100.
        /// </summary>
        public int Progress(double aValue)
        {
            var lFrom = Math.Min(_From, _To);
            var lTo = Math.Max(_From, _To);
            return (int)Math.Floor((aValue - lFrom) / (lTo - lFrom) * 100);
        }

        #region CustomEFObject

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            List<ValidationResult> results = new List<ValidationResult>();

            //Если сравнение не проводиться относительно конкретного поля
            if (!ValidatingByContext && String.IsNullOrEmpty(validationContext.MemberName))
            {
                //Значения в поле To должны отличаться от значения в поле From
                if (_To == _From)
                    results.Add(new ValidationResult(
                        String.Format(Resources.ValuesMustBeDifferent_F1,
                        Resources.From + ", " + Resources.To)));
            }
            return results;
        }

        #endregion

    }
    #endregion

    #region Range
    [ComplexType]
    public class Range : CustomEFObject
    {
        public long domainId;

        public Range() : base()
        { }

        #region Min

        [Browsable(false)]
        public double _Min { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "From")]
        public double Min
        {
            get { return GetMeasured(_Min, domainId); }
            set { SetMeasured(Min, value, (v) => _Min = v, domainId); }
        }

        #endregion

        #region Max
        
        [Browsable(false)]
        public double _Max { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "To")]
        public double Max
        {
            get { return GetMeasured(_Max, domainId); }
            set { SetMeasured(Max, value, (v) => _Max = v, domainId); }
        }

        #endregion

        public bool ValueInsideRange(double aValue)
        {
            // Inclusive on both ends and compares stored values, so aValue must be in the same
            // units as _Min and _Max.
            return aValue >= _Min && aValue <= _Max;
        }
    }
    #endregion

    #region ValueRange
    [ComplexType]
    public class ValueRange : Range
    {
        public ValueRange() : base()
        { }

        #region Value

        /// <summary>
        /// Not mapped, so the current value is not stored with the range, unlike _Min and _Max.
        /// </summary>
        [NotMapped]
        public double _Value { get; set; }

        [NotMapped]
        public double Value
        {
            get { return GetMeasured(_Value, domainId); }
            set { SetMeasured(Value, value, (v) => _Value = v, domainId); }
        }

        #endregion
    }
    #endregion
}
