/*
 * Gathers the inputs of one drilling optimization study, turns them into a ready-to-run
 * SimulationProcess, and offers static search helpers. Property changes go through
 * _PropertyChanged. For any name in InitialDataProperties it calls InitialDataChanged at once, or
 * only records that a call is pending while auto-recalculation is stopped. The Calculator getter
 * builds the process lazily through InitializeSimulationProcess, which copies every input between
 * BeginUpdate and EndUpdate and then calls CalculatorInitialized to recalculate. OWatShoe and
 * OWatBottom interpolate the project's pore and fracture profiles at a vertical depth and narrow
 * the result by the safety margin.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using EFCore;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using System.Linq;
using CalcLibrary;
using System.Data;

namespace SimulatorModel
{
    /// <summary>
    /// Base type for optimization studies. Subclasses plug in through the virtual hooks
    /// InternalCalculatorInitialization, CalculatorInitialized, InitialDataChanged,
    /// ApplyToOperation and Recommendations.
    /// </summary>
    [DisplayNameRes(typeof(Properties.Resources), "CustomOptimization")]
    public class CustomOptimization : CustomEFObject
    {
        /// <summary>
        /// Scratch state shared by every level of the recursive FindMaxSquare. currentSet holds the
        /// segment start indices on the path being tried and optimalSet holds the best path so far.
        /// maxSquare starts at 0, so a split is only recorded when its area is positive.
        /// </summary>
        private class FindMaxData
        {
            public FindMaxData(int aIntervals)
            {
                optimalSet = new int[aIntervals];
                currentSet = new int[aIntervals];
                maxSquare = 0;
            }

            public int[] optimalSet;
            public int[] currentSet;
            public double maxSquare;
        }

        /// <summary>
        /// Pre-check warning raised when the bottom hole depth lies outside the selected interval's
        /// top-to-bottom measured depth.
        /// </summary>
        public class HoleDepthController : CustomErrorController
        {
            private CustomOptimization inspectedObject;

            public HoleDepthController(CustomOptimization aInspectedObject)
            {
                this.inspectedObject = aInspectedObject;
            }
            public override int Code
            {
                get { return SimulationError.InitialExtraCode + 1; }
            }
            public override string Description
            {
                get
                {
                    // Gives the allowed range in the current depth unit. Once a calculator exists
                    // it also adds the clamped depth that is used instead, e.g. interval 1000–2000
                    // with depth 2500 gives 2000, and depth 800 gives 1000.
                    string lResult = string.Format(Properties.Resources.ValueOfFIeldInsideRange_F4, Properties.Resources.HoleDepth, inspectedObject.Interval.TopMD, inspectedObject.Interval.BottomMD, Domain.GetCurrentOUMSymbol(null, Domain.MEASURED_DEPTH));
                    if (inspectedObject.calculator != null)
                    {
                        double lCorrectedMD = Math.Min(Math.Max(inspectedObject.BottomHoleMD, inspectedObject.Interval.TopMD), inspectedObject.Interval.BottomMD);
                        lResult += ". ";
                        lResult += string.Format(Properties.Resources.InsteadWillBeUsed_F2, lCorrectedMD, Domain.GetCurrentOUMSymbol(null, Domain.MEASURED_DEPTH));
                    };
                    return lResult;
                }
            }

            public override SEType ErrorType
            {
                get
                {
                    return SEType.Warning;
                }
            }

            public override string Id
            {
                get { return "DMT"; }
            }

            public override bool Check()
            {
                // With no interval there is nothing to compare, so the check passes. It compares
                // the stored underscore values, which share one unit, rather than the
                // GetMeasured-converted properties.
                if (inspectedObject.Interval == null)
                    return true;
                return (inspectedObject._BottomHoleMD >= inspectedObject.Interval._TopMD) && (inspectedObject._BottomHoleMD <= inspectedObject.Interval._BottomMD);
            }
        }

        /// <summary>
        /// Hides the inherited member. The Calculator getter fills it on first use and
        /// ResetCalculator clears it.
        /// </summary>
        protected new SimulationProcess calculator;
        /// <summary>
        /// Names of the properties treated as simulation input: a change to any of them triggers or
        /// defers InitialDataChanged in _PropertyChanged.
        /// </summary>
        protected List<string> InitialDataProperties
        {
            get;
            private set;
        }

        /// <summary>
        /// Nested objects (fluid list, settings, cuttings) forward their own change events under
        /// the parent property name. Because those names are in InitialDataProperties, editing
        /// inside them also counts as an input change.
        /// </summary>
        public CustomOptimization()
        {
            _Owner = new EFOwnership<Project, CustomOptimization>(this, ownerProperty, t => t.EngineeringCalculations);
            _FluidsInHole = new EFList<CustomOptimization, FluidInHole>(this, fluidsProperty, (t, v) => t.Owner = v);
            _FluidsInHole.ListChanged += new ListChangedEventHandler(_FluidsInHole_ListChanged);
            DrillStringLink = new ECDrillString(this);
            IntervalLink = new ECInterval(this);
            settings = new CalculationSettings();
            settings.PropertyChanged += Settings_PropertyChanged;
            drillingSolids = new Cuttings() { _Size = 12.7, _SpGravity = 2.6, _Sphericity = 40 };
            drillingSolids.PropertyChanged += DrillingSolids_PropertyChanged;
            // 50 is taken in the current measured-depth unit and converted to storage units, like
            // every underscore field.
            _StepByDepth = UnitSystem.ToSource(50, Domain.MEASURED_DEPTH);
            InitialDataProperties = new List<string>()
            {
                "BottomHoleMD", "StepByDepth", "ECDSafetyMargin", "Settings", "Interval", "DrillString", "FluidsInHole", "DrillingSolids", "TemperatureProfile", "InitialInletTemperature", "InletTempDifference"
            };
        }

        void _FluidsInHole_ListChanged(object sender, ListChangedEventArgs e)
        {
            _PropertyChanged("FluidsInHole");
        }

        void DrillingSolids_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            _PropertyChanged("DrillingSolids");
        }

        void Settings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            _PropertyChanged("Settings");
        }

        /// <summary>
        /// Lazily builds and caches the process from the current inputs. It is not rebuilt after
        /// later input changes unless ResetCalculator is called first.
        /// </summary>
        public SimulationProcess Calculator
        {
            get
            {
                if (calculator == null)
                {
                    InitializeSimulationProcess(ref calculator);
                };
                return calculator;
            }
        }

        /// <summary>
        /// Makes the next Calculator read build a fresh process from the current inputs.
        /// </summary>
        public void ResetCalculator()
        {
            calculator = null;
        }

        /// <summary>
        /// A null reference gets a new process with one-time defaults: project, rig data, the hole
        /// depth pre-check, the ignored duration error and the subclass hook. An existing process
        /// only re-enters update mode. Both paths then overwrite the interval, string, depth,
        /// fluids, solids, settings and temperature fields.
        /// </summary>
        public void InitializeSimulationProcess(ref SimulationProcess aCalculator)
        {
            if (aCalculator == null)
            {
                aCalculator = new SimulationProcess();
                aCalculator.BeginUpdate();
                aCalculator.Project = Owner;
                // This derived step and the 48.9 inlet temperature below are replaced further down
                // by this study's own _StepByDepth and _InitialInletTemperature.
                aCalculator._StepByDepth = UnitSystem.ToSource(IterationRange.GetStepSize(0, aCalculator.InitialDepth + aCalculator.Progress, 100), Domain.MEASURED_DEPTH);
                aCalculator._CreationDate = DateTime.Now;
                aCalculator._InternalStandLenght = Owner.Rig._StandLength;
                aCalculator._InitialInletTemperature = 48.9;
                aCalculator._PumpsOutputPerStroke = Owner.Rig._PumpsOutputPerStroke;
                aCalculator._AccumulateErrors = true;
                // The pre-check is bound to this study, so it validates this object's depth and
                // interval rather than the process's.
                aCalculator.PreCheck.Add(new HoleDepthController(this));
                aCalculator.IgnoredErrors.Add(new OperationDurationController(null).Code);
                InternalCalculatorInitialization(ref aCalculator);
            }
            else
            {
                aCalculator.BeginUpdate();
            };
            aCalculator._Interval = Interval;
            aCalculator._Column = DrillString;
            // Depth starts as the stored bottom hole MD. When an interval is set, it is replaced
            // by the process's corrected depth, which reads the _Interval assigned just above, so
            // the interval must be assigned first. The well construction is then built for that
            // depth.
            aCalculator._InitialDepth = _BottomHoleMD;
            if (Interval != null)
            {
                aCalculator._InitialDepth = aCalculator._CorrectedInitialDepth;
                Project.BuildWellConstruction(Owner, aCalculator.InitialComponents, Interval, aCalculator._InitialDepth);
            };
            // Rebuilds the fluid column from scratch. Entries without a Fluid are skipped, the
            // first entry is kept even at zero volume, and the others only with a positive volume.
            // For example, A(0), B(0), C(5) gives A and C.
            aCalculator.InitialFluids.DeleteAll();
            foreach (FluidInHole lFluids in FluidsInHole)
            {
                if (lFluids.Fluid != null)
                {
                    if ((lFluids == FluidsInHole.FirstOrDefault()) || (lFluids._Volume > 0))
                    {
                        SPFluidInHole lNewFluidInHole = aCalculator.InitialFluids.Add(true);
                        // The read context only lives for the copy. The Fluid reference is then
                        // assigned directly on the new entry.
                        using (ReadContext lContext = new ReadContext(lFluids, Context))
                        {
                            lNewFluidInHole.ReadFrom(lFluids, lContext, null);
                        };
                        lNewFluidInHole.Fluid = lFluids.Fluid;
                    }
                };
            };
            aCalculator.DrillingSolids.ReadFrom(DrillingSolids);
            // Settings are written again after the fields below, so any field both touch ends up
            // with the settings value.
            Settings.WriteTo(aCalculator);
            aCalculator._TemperatureProfile = _TemperatureProfile;
            aCalculator._InitialInletTemperature = _InitialInletTemperature;
            aCalculator._InletTempDifference = _InletTempDifference;
            aCalculator._ECDSafetyMargin = _ECDSafetyMargin;
            aCalculator._StepByDepth = _StepByDepth;
            Settings.WriteTo(aCalculator);
            // Errors are cleared before EndUpdate, so only errors raised by the recalculation in
            // CalculatorInitialized remain.
            aCalculator.Errors.DeleteAll();
            aCalculator.EndUpdate();
            CalculatorInitialized(ref aCalculator);
        }

        /// <summary>
        /// Runs only when a new process was just created, before the inputs are copied into it.
        /// </summary>
        protected virtual void InternalCalculatorInitialization(ref SimulationProcess aCalculator)
        {
        }

        /// <summary>
        /// Works on this object's own calculator through the Calculator property and field, not on
        /// the passed reference. It sets ChildExist when there is no well construction and then
        /// recalculates.
        /// </summary>
        protected virtual void CalculatorInitialized(ref SimulationProcess aCalculator)
        {
            if (Calculator.WellConstruction == null)
            {
                calculator._WellConstruction.ChildExist = true;
            };
            calculator.Recalculate(false);
        }

        /// <summary>
        /// The setter copies into the existing instance so the PropertyChanged subscription made in
        /// the constructor stays attached. Null is ignored.
        /// </summary>
        [DisplayNameRes(typeof(Properties.Resources), "CalculationSettings")]
        public CalculationSettings Settings
        {
            get
            {
                return settings;
            }
            set
            {
                if (value != null)
                    settings.ReadFrom(value);
            }
        }

        /// <summary>
        /// A new list of profile/label pairs is built on each read, for choosing a profile in the
        /// UI.
        /// </summary>
        [Browsable(false)]
        [NotMapped]
        public List<KeyValuePair<TemperatureProfile, string>> TemperatureProfileList
        {
            get
            {
                return new List<KeyValuePair<TemperatureProfile, string>>
                    {
                        new KeyValuePair< TemperatureProfile, string>(TemperatureProfile.InletTemperature, Properties.Resources.InletTemperature),
                        new KeyValuePair< TemperatureProfile, string>(TemperatureProfile.StaticGeothermal, Properties.Resources.StaticGeothermal),
                        new KeyValuePair< TemperatureProfile, string>(TemperatureProfile.DynamicWithConstantInlet, Properties.Resources.DynamicConstInlet),
                        new KeyValuePair< TemperatureProfile, string>(TemperatureProfile.DynamicWithFloatIntlet, Properties.Resources.DynamicFloatInlet),
                    };
            }
        }

        [Browsable(false)]
        public TemperatureProfile _TemperatureProfile { get; set; } = TemperatureProfile.StaticGeothermal;
        [DisplayNameRes(typeof(Properties.Resources), "TemperatureProfile")]
        [DescriptionRes(typeof(Properties.Resources), "TemperatureProfileDesc")]
        [NotMapped]
        public TemperatureProfile TemperatureProfile
        {
            get
            {
                return _TemperatureProfile;
            }
            set
            {
                SetValue(this.TemperatureProfile, value, v => _TemperatureProfile = v);
            }
        }

        /// <summary>
        /// Stored in storage units. The getter and setter convert to and from the current
        /// temperature unit.
        /// </summary>
        [Browsable(false)]
        public double _InitialInletTemperature { get; set; } = 48.9;
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "InitialInletTemperature")]
        public double InitialInletTemperature
        {
            get
            {
                return GetMeasured(() => _InitialInletTemperature, Domain.TEMPERATURE);
            }
            set
            {
                SetMeasured(InitialInletTemperature, value, v => _InitialInletTemperature = v, Domain.TEMPERATURE);
            }
        }

        [Browsable(false)]
        public double _InletTempDifference { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "InOutTempDifference")]
        public double InletTempDifference
        {
            get
            {
                return GetMeasured(() => _InletTempDifference, Domain.TEMPERATURE);
            }
            set
            {
                SetMeasured(InletTempDifference, value, v => _InletTempDifference = v, Domain.TEMPERATURE);
            }
        }

        [Browsable(false)]
        public double _ECDSafetyMargin { get; set; }
        [DisplayNameRes(typeof(Properties.Resources), "SafetyMargin")]
        [NotMapped]
        public double ECDSafetyMargin
        {
            get
            {
                return GetMeasured(_ECDSafetyMargin, Domain.DENSITY);
            }
            set
            {
                SetMeasured(ECDSafetyMargin, value, v => _ECDSafetyMargin = v, Domain.DENSITY);
            }
        }

        [Browsable(false)]
        public double _StepByDepth { get; set; }
        [DisplayNameRes(typeof(Properties.Resources), "StepByDepth")]
        [DescriptionRes(typeof(Properties.Resources), "StepByDepthDesc")]
        [NotMapped]
        public double StepByDepth
        {
            get
            {
                return GetMeasured(_StepByDepth, Domain.MEASURED_DEPTH);
            }
            set
            {
                // The lower bound of 5 applies to the value as entered, in the current depth unit,
                // before conversion. For example, entering 2 stores 5 converted to storage units.
                SetMeasured(StepByDepth, Math.Max(5, value), v => _StepByDepth = v, Domain.MEASURED_DEPTH);
            }
        }

        /// <summary>
        /// Callback for the limit searches. Its sign drives the search: 0 accepts the argument and
        /// stops, a negative value means step down, and a positive value means step up. It may
        /// change the argument and report a code through the ref parameters.
        /// </summary>
        public delegate int Verification(ref double aArgument, ref int aCode);

        /// <summary>
        /// The first step equals the start value and doubles while the callback is positive. After
        /// the first negative result the factor becomes 0.5 for good, so the search turns into
        /// bisection. It ends when the step is at most aAccuracy or the callback returns 0. Trace
        /// with start 10 and accuracy 1, where values up to about 23 pass:
        /// 10→30(fail)→20→25(fail)→22.5→23.75(fail)→23.125, and the step 0.625 ends the loop. A
        /// start at or below the accuracy skips the loop.
        /// </summary>
        public static KeyValuePair<int, double> GetMaximumAllowable(double aStartFrom, Verification aVerification, double aAccuracy)
        {
            double lStep = aStartFrom;
            double topValue = aStartFrom;
            // Math.Abs(2) is simply 2, the doubling factor used until the first negative result.
            double lIncCoef = Math.Abs(2);
            int lCode = 0;
            int lInital = 0;
            while (lStep > aAccuracy)
            {
                lInital = aVerification(ref topValue, ref lCode);
                if (lInital == 0)
                    break;
                if (lInital < 0)
                {
                    lIncCoef = 0.5;
                    lStep *= lIncCoef;
                    topValue -= lStep;
                }
                else
                {
                    lStep *= lIncCoef;
                    topValue += lStep;
                };
            };
            // If the last value still fails, it is moved back by the last step onto the passing
            // side; in the trace 23.125 fails, giving 22.5. The returned key is the last code the
            // callback set.
            if (aVerification(ref topValue, ref lCode) < 0)
            {
                topValue -= lStep;
            };
            return new KeyValuePair<int, double>(lCode, topValue);
        }

        /// <summary>
        /// Same step-doubling then bisection loop as GetMaximumAllowable, but the final correction
        /// moves up. A value the callback still rates as too low (positive) is raised by the last
        /// step, so the result lands on the accepted side from above.
        /// </summary>
        public static KeyValuePair<int, double> GetMinmumRequired(double aStartFrom, Verification aVerification, double aAccuracy)
        {
            double lStep = aStartFrom;
            double topValue = aStartFrom;
            double lIncCoef = 2;
            int lCode = 0;
            int lInital = 0;
            while (lStep > aAccuracy)
            {
                lInital = aVerification(ref topValue, ref lCode);
                if (lInital == 0)
                    break;
                if (lInital < 0)
                {
                    lIncCoef = 0.5;
                    lStep *= lIncCoef;
                    topValue -= lStep;
                }
                else
                {
                    lStep *= lIncCoef;
                    topValue += lStep;
                };
            };
            if (aVerification(ref topValue, ref lCode) > 0)
            {
                topValue += lStep;
            };
            return new KeyValuePair<int, double>(lCode, topValue);
        }

        //aFunctionValues should be a sorted by aArgument aFunction values
        //aValue cannot be less than 0
        public static KeyValuePair<double, double>[] FindMaxSquare<T>(IList<T> aFunctionValues, Func<T, double> aArgument, Func<T, double> aValue, int aSegments)
        {
            // Each search level is exhaustive, so the cost grows roughly as the number of ways to
            // pick the segment starts among the points. This is what the limit of 5 segments keeps
            // bounded.
            if ((aSegments < 1) || (aSegments > 5))
                throw new ArgumentOutOfRangeException("aSegments", Properties.Resources.NumberOfSegmentsMustBeBetween1and5);
            if (aFunctionValues.Count < 2)
                throw new ArgumentException(Properties.Resources.SetOfFunctionValuesContainMoreThanOneRecords, "aFunctionValues");
            // Works on a copy so the caller's list is untouched. Interior points equal to both
            // neighbours are removed because they cannot change any segment minimum. For example,
            // values 3,3,3,4 become 3,3,4.
            List<T> lFunctionValues = aFunctionValues.ToList();
            {
                int index = 1;
                while (index < lFunctionValues.Count - 1)
                {
                    if ((aValue(lFunctionValues[index - 1]) == aValue(lFunctionValues[index])) && (aValue(lFunctionValues[index - 1]) == aValue(lFunctionValues[index + 1])))
                    {
                        lFunctionValues.RemoveAt(index);
                    }
                    else
                    {
                        index++;
                    };
                };
            };
            // Each segment needs at least two points, so 3 points allow at most 2 segments.
            aSegments = Math.Min(aSegments, lFunctionValues.Count - 1);
            FindMaxData lData = new FindMaxData(aSegments);
            // Result pairs are (segment end argument, minimum value over that segment, both ends
            // included). When two neighbouring segments share a minimum, the earlier pair is
            // dropped so the later end covers both. Trace for points (0,4),(2,1),(3,4) with 2
            // segments: the best split starts at indices 0 and 1 with area 2·1+1·1=3. This gives
            // (2,1) then (3,1), which merge into [(3,1)].
            FindMaxSquare(lFunctionValues, aArgument, aValue, aSegments, 0, 0, lData);
            List<KeyValuePair<double, double>> lResult = new List<KeyValuePair<double, double>>();
            for (int i = 0; i < aSegments; i++)
            {
                double lFrom = aArgument(lFunctionValues[lData.optimalSet[i]]);
                double lTo = aArgument(lFunctionValues[i < (aSegments - 1) ? lData.optimalSet[i + 1] : lFunctionValues.Count - 1]);
                double lMinValue = lFunctionValues.Where(t => (aArgument(t) >= lFrom) && (aArgument(t) <= lTo)).Min(t => aValue(t));
                if (lResult.Count > 0)
                {
                    if (lResult.LastOrDefault().Value == lMinValue)
                    {
                        lResult.Remove(lResult.LastOrDefault());
                    };
                };
                lResult.Add(new KeyValuePair<double, double>(lTo, lMinValue));
            };
            return lResult.ToArray();
        }
        //aFunctionValues should be a sorted by aArgument aFunction values
        //aValue cannot be less than 0
        private static void FindMaxSquare<T>(IList<T> aFunctionValues, Func<T, double> aArgument, Func<T, double> aValue, int aIntervals, double aPrevSquare, int aFromIndex, FindMaxData aData)
        {
            aData.currentSet[aData.currentSet.Length - aIntervals] = aFromIndex;
            if (aIntervals == 1)
            {
                double lSquare = aPrevSquare + (aArgument(aFunctionValues.LastOrDefault()) - aArgument(aFunctionValues[aFromIndex])) * aFunctionValues.Skip(aFromIndex).Min(t => aValue(t));
                // Strictly greater, so the first split found with the largest area is kept.
                if (lSquare > aData.maxSquare)
                {
                    aData.currentSet.CopyTo(aData.optimalSet, 0);
                    aData.maxSquare = lSquare;
                };
            }
            else
            {
                double lMin = aValue(aFunctionValues[aFromIndex]);
                for (int i = aFromIndex + 1; i <= aFunctionValues.Count - aIntervals; i++)
                {
                    lMin = Math.Min(lMin, aValue(aFunctionValues[i]));
                    FindMaxSquare(aFunctionValues, aArgument, aValue, aIntervals - 1, (aArgument(aFunctionValues[i]) - aArgument(aFunctionValues[aFromIndex])) * lMin + aPrevSquare, i, aData);
                };
            };
        }

        /// <summary>
        /// Empty by default; subclasses override it.
        /// </summary>
        public virtual void ApplyToOperation()
        { }

        [DisplayNameRes(typeof(Properties.Resources), "Recommendation")]
        public virtual string Recommendations
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Density window at the shoe. The depth starts at the rig's first section depth. When the
        /// interval has a wellbore, the drilled intervals listed before it are scanned. Each one
        /// with a wellbore and a casing whose top lies above the branch point between the two
        /// wellbores sets the depth to the shallower of branch point and shoe, and the last such
        /// interval wins. Returns null when no depth, or a zero depth, results.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "OWatShoe")]
        public Range OWatShoe
        {
            get
            {
                double? lMDNextPoint = Owner.Rig.FstSectionDepth;
                if (Interval != null)
                    if (Interval.Wellbore != null)
                    {
                        foreach (DrillingInterval lDI in Owner.DrilledIntervals)
                        {
                            // Stops at the current interval, so only intervals listed
                            // before it are considered.
                            if (lDI == Interval)
                                break;
                            if (lDI.Wellbore != null)
                                if (lDI.CasingString != null)
                                {
                                    double lBP = Wellbore.GetBranchPoint(Interval.Wellbore, lDI.Wellbore);
                                    if (lDI.CasingString._TopMD < lBP)
                                    {
                                        lMDNextPoint = Math.Min(lBP, lDI.CasingString._ShoeMD);
                                    };
                                }
                        };
                    };
                if ((lMDNextPoint == null) || (lMDNextPoint.Value == 0))
                    return null;
                Range lResult = new Range() { domainId = Domain.DENSITY };
                // Measured depth becomes true vertical depth through the interval's wellbore.
                // Without one the measured depth is used as is.
                double lVerticalPoint = (Interval != null) && (Interval.Wellbore != null) ? Interval.Wellbore.GetTVD(lMDNextPoint.Value) : lMDNextPoint.Value;
                // Window is pore equivalent density plus margin up to fracture equivalent density
                // minus margin, all in storage units. For example, pore 1.10, fracture 1.60 and
                // margin 0.05 give 1.15–1.55.
                lResult._Min = Owner.PorePressureProfile.GetIntermediate(v => v._TVD, v => v._EqDensity, lVerticalPoint, true) + _ECDSafetyMargin;
                lResult._Max = Owner.FracturePressureProfile.GetIntermediate(v => v._TVD, v => v._EqDensity, lVerticalPoint, true) - _ECDSafetyMargin;
                return lResult;
            }
        }

        /// <summary>
        /// Same window as OWatShoe but at the bottom hole depth. It never returns null.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "OWatBottom")]
        public Range OWatBottom
        {
            get
            {
                Range lResult = new Range() { domainId = Domain.DENSITY };
                double lVerticalPoint = (Interval != null) && (Interval.Wellbore != null) ? Interval.Wellbore.GetTVD(_BottomHoleMD) : _BottomHoleMD;
                lResult._Min = Owner.PorePressureProfile.GetIntermediate(v => v._TVD, v => v._EqDensity, lVerticalPoint, true) + _ECDSafetyMargin;
                lResult._Max = Owner.FracturePressureProfile.GetIntermediate(v => v._TVD, v => v._EqDensity, lVerticalPoint, true) - _ECDSafetyMargin;
                return lResult;
            }
        }

        /// <summary>
        /// A margin change also announces both windows, because they are derived from it. An input
        /// change calls InitialDataChanged at once, or only marks it as pending while
        /// auto-recalculation is stopped.
        /// </summary>
        public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
        {
            base._PropertyChanged(aProperty);
            if (aProperty.PropertyName.Equals("ECDSafetyMargin"))
            {
                _PropertyChanged("OWatShoe");
                _PropertyChanged("OWatBottom");
            };
            if (InitialDataProperties.Contains(aProperty.PropertyName))
            {
                if (autoRecalculate)
                {
                    InitialDataChanged();
                    needToRecalculate = false;
                }
                else
                {
                    needToRecalculate = true;
                }
            }
        }
        /// <summary>
        /// Set when input changed while auto-recalculation was stopped; cleared whenever
        /// InitialDataChanged is run or skipped.
        /// </summary>
        private bool needToRecalculate = false;
        private bool autoRecalculate = true;
        protected virtual void InitialDataChanged()
        {
        }
        /// <summary>
        /// Also clears any pending flag, so only changes made after this call count on resume.
        /// </summary>
        public void StopAutoRecalculate()
        {
            autoRecalculate = false;
            needToRecalculate = false;
        }
        /// <summary>
        /// Runs InitialDataChanged at most once for all changes made while stopped, unless told to
        /// ignore them. The pending flag is cleared either way.
        /// </summary>
        public void ResumeAutoRecalculate(bool IgnoreNeedToRecalculate=false)
        {
            autoRecalculate = true;
            if (needToRecalculate && !IgnoreNeedToRecalculate)
                InitialDataChanged();
            needToRecalculate = false;
        }
        public override string ToString()
        {
            return GetType().GetDisplayName();
        }

        #region Owner

        [Browsable(false)]
        public EFOwnership<Project, CustomOptimization> _Owner
        {
            get;
            private set;
        }

        /// <summary>
        /// Second column of the unique name index, so a name may repeat across projects but not
        /// within one.
        /// </summary>
        [Browsable(false)]
        [Index("IX_Calculation_Name", 2, IsUnique = true)]
        public long? OwnerId
        {
            get
            {
                return _Owner.OwnerId;
            }
            set
            {
                _Owner.OwnerId = value;
            }
        }

        [DisplayNameRes(typeof(Properties.Resources), "Project")]
        public Project Owner
        {
            get
            {
                return _Owner.Owner;
            }
            set
            {
                _Owner.Owner = value;
            }
        }

        /// <summary>
        /// Tells the ownership helper which property holds the owning project.
        /// </summary>
        private static Expression<Func<CustomOptimization, Project>> ownerProperty = t => t.Owner;

        #endregion

        #region Interval

        [Browsable(false)]
        [NotMapped]
        public EFLink<CustomOptimization, DrillingInterval> IntervalLink
        {
            get;
            set;
        }

        [Browsable(false)]
        public long? _IntervalId
        {
            get
            {
                return IntervalLink.Id;
            }
            set
            {
                IntervalLink.Id = value;
            }
        }

        /// <summary>
        /// Used when the entity is loaded: the value goes through OnContextLoad. The public
        /// Interval setter goes through SetValue instead.
        /// </summary>
        [Browsable(false)]
        public DrillingInterval _Interval
        {
            get
            {
                return IntervalLink.Entity;
            }
            set
            {
                IntervalLink.OnContextLoad(value);
            }
        }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "Interval")]
        public DrillingInterval Interval
        {
            get
            {
                return _Interval;
            }
            set
            {
                SetValue(_Interval, value, v => IntervalLink.Entity = v);
            }
        }

        #endregion

        #region DrillString

        [Browsable(false)]
        [NotMapped]
        public EFLink<CustomOptimization, DrillString> DrillStringLink
        {
            get;
            set;
        }

        [Browsable(false)]
        public long? _DrillStringId
        {
            get
            {
                return DrillStringLink.Id;
            }
            set
            {
                DrillStringLink.Id = value;
            }
        }

        /// <summary>
        /// Loader-side counterpart of DrillString, handled the same way as _Interval.
        /// </summary>
        [Browsable(false)]
        public DrillString _DrillString
        {
            get
            {
                return DrillStringLink.Entity;
            }
            set
            {
                DrillStringLink.OnContextLoad(value);
            }
        }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "DrillString")]
        public DrillString DrillString
        {
            get
            {
                return _DrillString;
            }
            set
            {
                SetValue(_DrillString, value, v => DrillStringLink.Entity = v);
            }
        }

        #endregion

        /// <summary>
        /// Stored in storage units; BottomHoleMD converts it to the current depth unit.
        /// </summary>
        [Browsable(false)]
        public double _BottomHoleMD { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "HoleMD")]
        [CustomValidation(typeof(CustomOptimization), "HoleDepthValidation")]
        public double BottomHoleMD
        {
            get
            {
                return GetMeasured(_BottomHoleMD, Domain.MEASURED_DEPTH);
            }
            set
            {
                SetMeasured(BottomHoleMD, value, v => _BottomHoleMD = v, Domain.MEASURED_DEPTH);
            }
        }

        [Browsable(false)]
        [MaxLength(450)]
        [Index("IX_Calculation_Name", 1, IsUnique = true)]
        public string _Name { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "Name")]
        [EFCore.ValidationExt.Required]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                SetValue(_Name, value, v => _Name = v);
            }
        }

        [Browsable(false)]
        public string _Description { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "Description")]
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                SetValue(_Description, value, v => _Description = v);
            }
        }

        [Browsable(false)]
        public DateTime _CreationDate { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "CreationDate")]
        public DateTime CreationDate
        {
            get
            {
                return _CreationDate;
            }
        }

        [Browsable(false)]
        public EFList<CustomOptimization, FluidInHole> _FluidsInHole { get; private set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "FluidsInHole")]
        public EFList<CustomOptimization, FluidInHole> FluidsInHole
        {
            // LoadData runs on every read before the list is returned, including the reads made
            // while building the process.
            get
            {
                _FluidsInHole.LoadData();
                return _FluidsInHole;
            }
        }

        private static Expression<Func<CustomOptimization, ICollection<FluidInHole>>> fluidsProperty = t => t._FluidsInHole;

        private CalculationSettings settings;

        private Cuttings drillingSolids;
        [DisplayNameRes(typeof(Properties.Resources), "DrillingSolids")]
        public Cuttings DrillingSolids
        {
            get
            {
                return drillingSolids;
            }
            // Copies into the existing instance, keeping the change subscription made in the
            // constructor.
            private set
            {
                drillingSolids.ReadFrom(value);
            }
        }

        /// <summary>
        /// Returns Success while validating by context. Otherwise it runs the same check as the
        /// pre-check and returns its message on failure. Returning null on success is the same as
        /// ValidationResult.Success, which is null.
        /// </summary>
        public static ValidationResult HoleDepthValidation(double value, ValidationContext context)
        {
            if (ValidatingByContext)
            {
                return ValidationResult.Success;
            }
            HoleDepthController lServiceObject = new HoleDepthController(context.ObjectInstance as CustomOptimization);
            if (!lServiceObject.Check())
                return new ValidationResult(lServiceObject.Description);
            else
                return null;
        }
        /// <summary>
        /// Stamps a new record with the current time, which the read-only CreationDate exposes, and
        /// turns on _UseInPLCCuttings in its settings.
        /// </summary>
        public override void FillNew()
        {
            base.FillNew();
            _CreationDate = DateTime.Now;
            settings._UseInPLCCuttings = true;
        }
    }
}
