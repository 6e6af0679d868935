/*
 * Holds the stored inputs of a hydraulic calculation owned by a Project: hole depth, depth step,
 * ECD margin, inlet temperatures, interval, drill string, fluids in hole, drilling solids and
 * settings. It turns them into a SimulationProcess. The Calculator property builds that process on
 * first use through InitializeSimulationProcess, which fills a new or existing process between
 * BeginUpdate and EndUpdate and then passes it to the CalculatorInitialized hook for
 * recalculation. A change to any property named in InitialDataProperties, including changes
 * re-raised from the nested settings, solids and fluid list, goes through _PropertyChanged. There
 * it either calls InitialDataChanged at once or is held while auto recalculation is stopped.
 * Static helpers search for a value through a Verification delegate and split a sampled curve into
 * up to five steps of largest total area, while OWatShoe and OWatBottom derive density windows
 * from the project's pore and fracture profiles.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using EFCore;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using SimulatorModel.Properties;
using TimeProcess;
using EFCore.ValidationExt;
using CalcLibrary;

namespace SimulatorModel
{
    /// <summary>
    /// Настройки гидравлических расчетов.
    /// </summary>
    [DisplayNameRes(typeof(Resources), "CustomOptimization")]
    public class CustomOptimization : CustomEFObject
    {
        #region Поля    
        /// <summary>
        /// Cached process. It is null until Calculator is first read and again after
        /// ResetCalculator; the base CalculatorInitialized works on this field through Calculator.
        /// </summary>
        protected SimulationProcess calculator;

        /// <summary>
        /// This instance is never replaced, because the Settings setter copies into it with
        /// ReadFrom. That keeps the PropertyChanged subscription made in the constructor valid.
        /// </summary>
        private CalculationSettings settings = new CalculationSettings();
        /// <summary>
        /// Set when an initial-data property changes while autoRecalculate is false.
        /// ResumeAutoRecalculate consumes it, and StopAutoRecalculate clears it.
        /// </summary>
        private bool needToRecalculate;

        /// <summary>
        /// Default cuttings: size 12.7 (marked as half an inch), specific gravity 2.6, sphericity
        /// 40. The DrillingSolids setter copies into this instance, so the subscription to it stays
        /// attached.
        /// </summary>
        private Cuttings drillingSolids = new Cuttings() { _Size = 12.7 /*1/2 inch*/, _SpGravity = 2.6, _Sphericity = 40 };
        /// <summary>
        /// Коллекция свойств, изменение значений которых приводит к обнулению результатов гидравлических расчетов.
        /// При этом свойства должны быть отображаемыми в гридах, диалогах и т.д.
        /// </summary>
        protected List<string> InitialDataProperties { get; private set; }

        /// <summary>
        /// Условия на забое.
        /// </summary>
        [Browsable(false)]
        public TemperatureProfile _TemperatureProfile { get; set; } = TemperatureProfile.StaticGeothermal;

        /// <summary>
        /// Температура закачиваемого в скважину раствора.
        /// </summary>
        [Browsable(false)]
        public double _InitialInletTemperature { get; set; } = 48.9;

        /// <summary>
        /// Автоматическое выполнение перерасчета при изменении исходных данных.
        /// </summary>
        private bool autoRecalculate = true;
        #endregion       

        #region Конструкторы   
        /// <summary>
        /// Wires the owner, the fluid list and the two entity links first, then subscribes to the
        /// nested objects. The subscriptions let edits inside them surface as changes of this
        /// object's Settings, DrillingSolids and FluidsInHole properties.
        /// </summary>
        public CustomOptimization()
        {
            // Ties this object to its Project through the static ownerProperty expression and the
            // project's EngineeringCalculations collection.
            _Owner = new EFOwnership<Project, CustomOptimization>(this, ownerProperty, t => t.EngineeringCalculations);
            // The lambda sets each FluidInHole's Owner to this object when the list attaches it.
            _FluidsInHole = new EFList<CustomOptimization, FluidInHole>(this, fluidsProperty, (t, v) => t.Owner = v);
            _FluidsInHole.ListChanged += _FluidsInHole_ListChanged;
            DrillStringLink = new ECDrillString(this);
            IntervalLink = new ECInterval(this);

            Settings.PropertyChanged += Settings_PropertyChanged;
            drillingSolids.PropertyChanged += DrillingSolids_PropertyChanged;
            // The default step is 50 in the current unit system, converted to the stored unit, so
            // the stored number depends on the active units.
            _StepByDepth = UnitSystem.ToSource(50, SimulatorContext.DomainIds.DepthAndLength);

            #region Свойства котрые приводят к сбросу результатов гидравлических расчетов
            // Entries are compared by exact string with PropertyChangedEventArgs.PropertyName in
            // _PropertyChanged, so each must match a property name exactly. A renamed property
            // silently drops out of recalculation.
            InitialDataProperties = new List<string>
            {
                "BottomHoleMD",
                "StepByDepth",
                "ECDSafetyMargin",
                "Settings",
                "Interval",
                "DrillString",
                "FluidsInHole",
                "DrillingSolids",
                "TemperatureProfile",
                "InitialInletTemperature",
                "InletTempDifference"
            };
#endregion
       }
        #endregion
        #region Обработчики событий
        /// <summary>
        /// Re-raises any add, remove or item change in the fluid list as a FluidsInHole change,
        /// which is listed in InitialDataProperties.
        /// </summary>
        private void _FluidsInHole_ListChanged(object sender, ListChangedEventArgs e)
        {
            _PropertyChanged(nameof(FluidsInHole));
        }

        /// <summary>
        /// Any edit inside the cuttings object counts as a DrillingSolids change, which triggers
        /// the initial-data logic.
        /// </summary>
        private void DrillingSolids_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            _PropertyChanged(nameof(DrillingSolids));
        }

        /// <summary>
        /// Any edit inside the settings object counts as a Settings change.
        /// </summary>
        private void Settings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            _PropertyChanged(nameof(Settings));
        }

        #endregion
        /// <summary>
        /// Создает экземпляр класса Calculator с базовыми настройками.
        /// </summary>
        public SimulationProcess Calculator
        {
            // The field is passed by ref, so InitializeSimulationProcess stores the new process in
            // it right after creating it. By the time CalculatorInitialized reads Calculator, the
            // field is already set and no second initialization starts.
            get
            {
                if (calculator == null)
                    InitializeSimulationProcess(ref calculator);
                return calculator;
            }
        }

        /// <summary>
        /// Only drops the cache; the next read of Calculator builds and recalculates a fresh
        /// process.
        /// </summary>
        public void ResetCalculator()
        {
            calculator = null;
        }

        /// <summary>
        /// Блок повотраиющихся инициализаций калькулятора.
        /// <param name="aCalculator">not null - обновление созданного калькулятора, null - создать нового.</param>
        /// </summary>
        public void InitializeSimulationProcess(ref SimulationProcess aCalculator)
        {
            // A null argument gets a new process with rig-based defaults and the derived-class
            // hook. A non-null one only reopens its update batch. Both paths then receive the same
            // inputs from this object, have their errors cleared, close the batch and reach
            // CalculatorInitialized.
            if (aCalculator == null)
            {
                aCalculator = new SimulationProcess();
                aCalculator.BeginUpdate();

                aCalculator.Project = this.Owner;
                // Provisional step from the new process's own InitialDepth plus Progress split
                // into 100 parts. The common part later overwrites it with this object's
                // _StepByDepth.
                aCalculator._StepByDepth = UnitSystem.ToSource(IterationRange.GetStepSize(0, aCalculator.InitialDepth + aCalculator.Progress, 100), SimulatorContext.DomainIds.DepthAndLength);
                aCalculator._CreationDate = DateTime.Now;
                aCalculator._InternalStandLenght = Owner.Rig._StandLength;
                // Provisional value; it is replaced by this object's _InitialInletTemperature
                // further down.
                aCalculator._InitialInletTemperature = 48.9;
                aCalculator._PumpsOutputPerStroke = Owner.Rig._PumpsOutputPerStroke;
                aCalculator._AccumulateErrors = true;

                // The pre-check flags a hole depth outside the interval as a warning. The
                // OperationDurationController is built with null only to read its Code for the
                // ignore list.
                aCalculator.PreCheck.Add(new HoleDepthController(this));
                aCalculator.IgnoredErrors.Add(new OperationDurationController(null).Code);

                // Runs only for a newly created process, before the common inputs are applied.
                // Values it sets on fields assigned later in this method are replaced.
                InternalCalculatorInitialization(ref aCalculator); // Свойства конкретных операций.

            }
            else
                aCalculator.BeginUpdate();


            // Базовое закачиваемое вещество 
            aCalculator._Interval = this.Interval;
            // The interval and column are set before the depth is corrected and the well
            // construction is built, so those steps see the current interval.
            aCalculator._Column = this.DrillString;


            // The stored hole depth is used as is when there is no interval. With an interval, the
            // process's _CorrectedInitialDepth is read after _Interval and _InitialDepth are set,
            // and that result drives BuildWellConstruction.
            aCalculator._InitialDepth = _BottomHoleMD;
            if (Interval != null )
            {
                aCalculator._InitialDepth = aCalculator._CorrectedInitialDepth;
                Project.BuildWellConstruction(Owner, aCalculator.InitialComponents, Interval, aCalculator._InitialDepth);
            }

            //delete initial fluids        
            aCalculator.InitialFluids.DeleteAll();

            // Ожидаемые жидкости            
            foreach (FluidInHole fluidInHole in FluidsInHole)
                if (fluidInHole.Fluid != null)// чтобы не отображать удаленные жидкости          
                    if (fluidInHole == FluidsInHole.FirstOrDefault() || fluidInHole._Volume > 0)
                    {
                        // The list was emptied just before, so reinitializing an existing process
                        // does not duplicate fluids. An entry is copied only if its Fluid is set,
                        // and then only if it is the first entry or has positive volume. For
                        // example, A(volume 0), B(0), C(5) yields A and C.
                        SPFluidInHole lFluidInHole = aCalculator.InitialFluids.Add(true);
                        // Copies the entry's data through a read context built on this object's
                        // Context, which is disposed right after the copy.
                        using (var lContext = new EFCore.ReadContext(fluidInHole, Context))
                            lFluidInHole.ReadFrom(fluidInHole,lContext);
                        // Points the copy at the same Fluid instance as the source entry.
                        lFluidInHole.Fluid = fluidInHole.Fluid;
                    }

            // Copies the values of the cuttings object rather than sharing it with the process.
            aCalculator.DrillingSolids.ReadFrom(DrillingSolids);

            // Свойства которые будут перезаписаны в методе Settings.WriteTo. На время будут отличаться
            Settings.WriteTo(aCalculator);
            // These five values are written between two Settings.WriteTo calls. The process
            // temporarily holds this object's values, and afterwards the values from the second
            // WriteTo for any field both of them set.
            aCalculator._TemperatureProfile = _TemperatureProfile;
            aCalculator._InitialInletTemperature = _InitialInletTemperature;
            aCalculator._InletTempDifference = _InletTempDifference;
            aCalculator._ECDSafetyMargin = _ECDSafetyMargin;
            aCalculator._StepByDepth = _StepByDepth;
            // Runs last, so whatever WriteTo writes to the process wins over the assignments just
            // above.
            Settings.WriteTo(aCalculator);

            // Clears errors left from an earlier initialization before the batch closes.
            aCalculator.Errors.DeleteAll();

            // Closes the batch opened in either branch; CalculatorInitialized runs only after
            // this.
            aCalculator.EndUpdate();

            CalculatorInitialized(ref aCalculator);
        }

        /// <summary>
        /// Empty in the base class. Derived operations set their own process properties here when a
        /// new process is created.
        /// </summary>
        protected virtual void InternalCalculatorInitialization(ref SimulationProcess aCalculator)
        {
            
        }

        /// <summary>
        /// The base version works on the cached field through Calculator, not on the argument. When
        /// WellConstruction is null it sets ChildExist on _WellConstruction, then runs
        /// Recalculate(false). An override that does not call base skips both steps.
        /// </summary>
        protected virtual void CalculatorInitialized(ref SimulationProcess aCalculator)
        {
            if (Calculator.WellConstruction == null) // Обновление интервала.
                calculator._WellConstruction.ChildExist = true;
            calculator.Recalculate(false);
        }
        [DisplayNameRes(typeof(Resources), "CalculationSettings")]
        public CalculationSettings Settings
        {
            get
            {
                return settings;
            }
            set
            {
                // A null value is ignored. Otherwise the values are copied, so references to
                // Settings held elsewhere keep seeing this instance.
                if (value != null)
                    settings.ReadFrom(value);
            }
        }
        #region Температура закачиваемого раствора и на забое.
        /// <summary>
        /// Builds a new list on each read, pairing each of the four TemperatureProfile values with
        /// its localized label. It is marked NotMapped and is not stored.
        /// </summary>
        [Browsable(false)]
        [NotMapped]
        public List<KeyValuePair<TemperatureProfile, string>> TemperatureProfileList
        {
            get
            {
                return new List<KeyValuePair<TemperatureProfile, string>>()
                {
                    new KeyValuePair<TemperatureProfile, string>(TemperatureProfile.InletTemperature,Resources.InletTemperature),
                    new KeyValuePair<TemperatureProfile, string>(TemperatureProfile.StaticGeothermal,Resources.StaticGeothermal),
                    new KeyValuePair<TemperatureProfile, string>(TemperatureProfile.DynamicWithConstantInlet,Resources.DynamicConstInlet),
                    new KeyValuePair<TemperatureProfile, string>(TemperatureProfile.DynamicWithFloatIntlet,Resources.DynamicFloatInlet)
                };
            }
        }
        /// <summary>
        /// Wraps _TemperatureProfile, which defaults to StaticGeothermal and is copied into the
        /// process during initialization. Its name is in InitialDataProperties.
        /// </summary>
        [DisplayNameRes(typeof(Resources), "TemperatureProfile"), DescriptionRes(typeof(Resources), "TemperatureProfileDesc")]
        [NotMapped]
        public TemperatureProfile TemperatureProfile
        {
            get
            {
                return _TemperatureProfile;
            }
            set
            {
                SetValue(TemperatureProfile, value, v => _TemperatureProfile = v);
            }
        }

        /// <summary>
        /// Reads and writes _InitialInletTemperature (default 48.9) through GetMeasured and
        /// SetMeasured in the Temperature domain. The stored field is what reaches the process.
        /// </summary>
        [NotMapped, DisplayNameRes(typeof(Resources), "InitialInletTemperature")]
        public double InitialInletTemperature
        {
            get
            {
                return GetMeasured(() => _InitialInletTemperature, SimulatorContext.DomainIds.Temperature);
            }
            set
            {
                SetMeasured(InitialInletTemperature, value, v => _InitialInletTemperature = v, SimulatorContext.DomainIds.Temperature);
            }
        }

        /// <summary>
        /// Stored value copied into the process's _InletTempDifference. The InletTempDifference
        /// wrapper below converts it in the Temperature domain.
        /// </summary>
        [Browsable(false)]
        public double _InletTempDifference { get; set; }

        [NotMapped, DisplayNameRes(typeof(Resources), "InOutTempDifference")]
        public double InletTempDifference
        {
            get
            {
                return GetMeasured(() => _InletTempDifference, SimulatorContext.DomainIds.Temperature);
            }
            set
            {
                SetMeasured(InletTempDifference, value, v => _InletTempDifference = v, SimulatorContext.DomainIds.Temperature);
            }

        }
        #endregion

        #region ECD safety margin
        /// <summary>
        /// Stored density margin. OWatShoe and OWatBottom add it to the pore value and subtract it
        /// from the fracture value, and _PropertyChanged re-raises both when ECDSafetyMargin
        /// changes.
        /// </summary>
        [Browsable(false)]
        public double _ECDSafetyMargin { get; set; }

        [DisplayNameRes(typeof(Resources), "SafetyMargin"), NotMapped]
        public double ECDSafetyMargin
        {
            get
            {
                return GetMeasured(_ECDSafetyMargin, SimulatorContext.DomainIds.Density);
            }
            set
            {
                SetMeasured(ECDSafetyMargin, value, v => _ECDSafetyMargin = v, SimulatorContext.DomainIds.Density);
            }
        }
        #endregion

        #region Step by depth        
        /// <summary>
        /// Stored depth step copied into the process. The constructor sets it from 50 in the
        /// current units.
        /// </summary>
        [Browsable(false)]
        public double _StepByDepth { get; set; }

        [DisplayNameRes(typeof(Resources), "StepByDepth"), DescriptionRes(typeof(Resources), "StepByDepthDesc"), NotMapped]
        public double StepByDepth
        {
            get
            {
                return GetMeasured(_StepByDepth, SimulatorContext.DomainIds.DepthAndLength);
            }
            set
            {
                // The lower bound of 5 is applied to the value in current units before conversion.
                // Setting 2 stores the equivalent of 5, and setting 20 stores 20.
                SetMeasured(StepByDepth, Math.Max(5, value), v => _StepByDepth = v, SimulatorContext.DomainIds.DepthAndLength);
            }
        }
        #endregion

        #region  Методы
        /// <summary>
        /// Метод возвращающий максимально возможное значение при котором оно удовлетворяет заданным условиям.
        /// </summary>
        /// <param name="aStartFrom">Минимальное значение с котрого начинается поиск.</param>
        /// <param name="aVerification">Метод для проверки условий.<para>Важно!!! При присвоении возвращаемого значения внутри метода aArgument при каждом присвоении необоходимо присваивать code.</para></param>        
        /// <param name="aAccuracy">Точность расчета. В метрической системе рекомендуется принимать aAccuracy равным 0.1.<para>Если задать слишком маленьким приведет к обратному.</para> </param>
        /// <returns>Параметры оптимального решения при которых условия выполняются.Ключ - это код, с которым совпало уловие, должен присваиваться в aVerification. Значение это найденный параметр</returns>
        public static KeyValuePair<int, double> GetMaximumAllowable(double aStartFrom, Verification aVerification, double aAccuracy)
        {
            // Step and argument both start at aStartFrom, and the step multiplier starts at 2.
            // Positive results move the argument up by a growing step. The first negative result
            // switches the multiplier to 0.5 for good, so every later move halves the step, down
            // or up. Example with start 10, accuracy 1 and a condition true up to 33: arguments
            // 10, 30, 70, 50, 40, 35, 32.5, 33.75, 33.125, then the loop stops with step 0.625.
            double lStep = aStartFrom;
            double lArgument = aStartFrom;
            double lParameter = 2d;

            int lCode = 0;
            int lResult = 0;
           
            // If aStartFrom is not above aAccuracy, including zero, the loop never runs and only
            // the final check below applies to aStartFrom.
            while (lStep > aAccuracy)
            {              
                lResult = aVerification(ref lArgument, ref lCode);
                if (lResult == 0)
                    break;
                else if (lResult < 0)
                {
                    lParameter = 0.5; // Уменьшаем шаг 
                    lStep *= lParameter;
                    lArgument -= lStep;
                }
                else
                {
                    lStep *= lParameter;                    
                    lArgument += lStep;
                }
            }

            // The last argument is checked once more. A negative result steps back by the last
            // step, so the example above returns 32.5, below the limit. lCode keeps whatever the
            // last call wrote.
            if (aVerification(ref lArgument, ref lCode) < 0)
                lArgument -= lStep;
            
            return new KeyValuePair<int, double>(lCode, lArgument);
        }

        /// <summary>
        /// The sign of the result drives the searches: 0 accepts the argument, negative means too
        /// high, positive means too low. The argument and code are passed by ref so the callback
        /// can adjust the argument and report which condition matched.
        /// </summary>
        public delegate int Verification(ref double aArgument, ref int aCode);
        /// <summary>
        /// Метод возвращающий минимальное значение с которого, в соответствии с заданным условием, начинается интервал выполнения условия. При этом выполнение условий не обязательно для всех последующих значений.
        /// </summary>
        /// <param name="aStartFrom">Минимальное значение с котрого начинается поиск.</param>
        /// <param name="aVerification">Метод для проверки условий.<para>Важно!!! При присвоении возвращаемого значения внутри метода aArgument при каждом присвоении необоходимо присваивать code.</para></param>        
        /// <param name="aAccuracy">Точность расчета. В метрической системе рекомендуется принимать aAccuracy 0.1</param>
        /// <returns>Параметры оптимального решения при которых условия выполняются. Ключ - это код, с которым совпало уловие, должен присваиваться в aVerification. Значение это найденный параметр</returns>
		public static KeyValuePair<int, double> GetMinmumRequired(double aStartFrom, Verification aVerification, double aAccuracy)
        {
            // Same search as GetMaximumAllowable, but the final correction moves up instead of
            // down. With start 10, accuracy 1 and a condition that returns positive below 33 and
            // negative from 33 upward, the loop ends at 33.125 with step 0.625.
            double lStep = aStartFrom;
            double lArgument = aStartFrom; 
            double lParameter = 2d;


            int lCode = 0;
            int lResult = 0;
            while (lStep > aAccuracy)
            {
                lResult = aVerification(ref lArgument, ref lCode);
                if (lResult == 0)
                    break;
                else if (lResult < 0)
                {
                    lParameter = 0.5; // Уменьшаем шаг
                    lStep *= lParameter;
                    lArgument -= lStep;
                }
                else
                {
                    lStep *= lParameter;                    
                    lArgument += lStep;
                }
            }

            // A positive final result steps up by the last step, so the returned value lands on
            // the side where the condition holds. In the example 33.125 is already negative, so it
            // is returned unchanged.
            if (aVerification(ref lArgument, ref lCode) > 0)
                lArgument += lStep;
            

            return new KeyValuePair<int, double>(lCode, lArgument);
        }

        #region FindMaxSquare
        /// <summary>
        /// Набор информации для поиска решения.
        /// </summary>
        private class FindMaxData
        {
            /// <summary>
            /// Индексы начальных точек оптимального сценария.  
            /// </summary>
            public int[] optimalSet;
            /// <summary>
            /// Индексы начальных точек текущего сценария.  
            /// </summary>
            public int[] currentSet;
            /// <summary>
            /// Сумарная площадь.
            /// </summary>
            public double maxSquare;
            /// <summary>
            ///  Конструктор набора информации для поиска решения.
            /// </summary>
            /// <param name="aIntervals"> Количество интервалов.</param>
            public FindMaxData(int aIntervals)
            {
                // Both arrays have one slot per segment, and slot k holds the index where segment
                // k starts. maxSquare starts at 0, so only a split with positive total area
                // replaces the all-zero optimalSet.
                optimalSet = new int[aIntervals];
                currentSet = new int[aIntervals];
                maxSquare = 0;
            }
        }
        /// <summary>
        /// Вычисляет интервалы для определения максимальных площадей в данном наборе данных.
        /// </summary>
        /// <typeparam name="T">Тип данных.</typeparam>
        /// <param name="aFunctionValues">Рассматриваемый набор.</param>
        /// <param name="aArgument">Метод для извлечения значения аргумента.</param>
        /// <param name="aValue">Метод для извлечения значения переменной.</param>
        /// <param name="aSegments">Количество рассматриваемых интервалов готорых рассматривается</param>
        /// <returns>Интервалы для определения максимальных площадей.</returns>
        public static KeyValuePair<double, double>[] FindMaxSquare<T>(IList<T> aFunctionValues, Func<T, double> aArgument, Func<T, double> aValue, int aSegments)
        {
            // Widths are argument differences between later and earlier points, so they are
            // positive when the arguments increase along the list.
            var lArgument = aArgument;
            var lValue = aValue;
            // The segment count is limited to 1..5 because the recursive search tries every
            // combination of split points.
            if (aSegments < 1 || aSegments > 5)
                throw new ArgumentOutOfRangeException("aSegments", Resources.NumberOfSegmentsMustBeBetween1and5);
            if (aFunctionValues.Count < 2)
                throw new ArgumentException(Resources.SetOfFunctionValuesContainMoreThanOneRecords, "aFunctionValues");

            // The search works on a copy, so the caller's list is not changed. An inner point is
            // removed while its value equals both neighbours. For example, the values 3,3,3,3,5
            // collapse to 3,3,5, keeping both ends of each flat run.
            List<T> lFunctionValues = aFunctionValues.ToList();
            // Одинаковые точки подряд не учитываются.
            int i = 1;
            while (i < lFunctionValues.Count - 1)
            {
                if (lValue(lFunctionValues[i - 1]) == lValue(lFunctionValues[i])
                    && lValue(lFunctionValues[i - 1]) == lValue(lFunctionValues[i + 1]))
                    lFunctionValues.RemoveAt(i);
                else
                    i++;
            }

            // A list of n points allows at most n-1 segments. Three points and a request of 5 give
            // 2.
            aSegments = Math.Min(aSegments, lFunctionValues.Count - 1);

            FindMaxData lData = new FindMaxData(aSegments);
            FindMaxSquare(lFunctionValues, lArgument, lValue, aSegments, 0, 0, lData);

            List<KeyValuePair<double, double>> lPoints = new List<KeyValuePair<double, double>>(); // x - верхняя, y - нижняя
            // Each segment runs from its start point to the next segment's start, or to the last
            // point. Entries are pairs of the upper argument and the lowest value within the
            // segment, boundaries included.
            for (int i1 = 0; i1 < aSegments; i1++)
            {
                double lFrom = lArgument(lFunctionValues[lData.optimalSet[i1]]);
                double lTo = lArgument(lFunctionValues[i1 < aSegments - 1 ? lData.optimalSet[i1 + 1] : lFunctionValues.Count - 1]);

                //  Нижняя граница рассчитывается с учетом минимального значения аргумента, так как при интерполяции входящей в него точки играют уже роль границ а не узлов.
                double lMin = lFunctionValues.Where(t => lArgument(t) >= lFrom && lArgument(t) <= lTo).Min(t => lValue(t));
                // When a segment has the same minimum as the previous entry, the previous entry is
                // dropped. Adjacent equal levels then merge into one step ending at the later
                // upper bound.
                if (lPoints.Count != 0)
                {
                    if (lPoints.LastOrDefault().Value == lMin)
                        lPoints.Remove(lPoints.LastOrDefault());
                }
                // Example: arguments 0,1,2,3 with values 5,5,1,1 and two segments give the split
                // at index 1. The result is (1,5),(3,1).
                lPoints.Add(new KeyValuePair<double, double>(lTo, lMin));
            }
            return lPoints.ToArray();
        }
        #region static void FindMaxSquare2...()
        /// <summary>
        /// Вычисляет интервалы для определения максимальных площадей в данном наборе данных.
        /// Реккурсия.
        /// </summary>
        /// <typeparam name="T">Тип данных.</typeparam>
        /// <param name="aFunctionValues">Рассматриваемый набор.</param>
        /// <param name="aArgument">Метод для извлечения значения аргумента.</param>
        /// <param name="aValue">Метод для извлечения значения переменной.</param>
        /// <param name="aIntervals">Количество рассматриваемых интервалов.</param>
        /// <param name="aPrevSquare">Площадь рассматриваемых интервалов до текущей точки.</param>
        /// <param name="aFromIndex">Начальный интервал.</param>
        /// <param name="aData">Объект для запоминания состояния.</param>
        private static void FindMaxSquare<T>(IList<T> aFunctionValues, Func<T, double> aArgument, Func<T, double> aValue,
            int aIntervals, double aPrevSquare, int aFromIndex, FindMaxData aData)
        {
            // The slot is Length minus the remaining count, so the first call fills slot 0 and the
            // last call fills the final slot. A split point ends one segment and starts the next.
            aData.currentSet[aData.currentSet.Length - aIntervals] = aFromIndex;
            if (aIntervals == 1)
            {
                // The last segment reaches the final point, and its height is the minimum from
                // aFromIndex to the end. Only a strictly larger total replaces the best set, so
                // among equal totals the first one found is kept.
                double lSquare = aPrevSquare + (aArgument(aFunctionValues.LastOrDefault()) - aArgument(aFunctionValues[aFromIndex]))
                    * aFunctionValues.Skip(aFromIndex).Min(t => aValue(t));

                if (lSquare > aData.maxSquare)
                {
                    aData.currentSet.CopyTo(aData.optimalSet, 0);
                    aData.maxSquare = lSquare;
                }
            }
            else
            {
                // Если на отрезке найдено значение меньше,чем было ранее, то его нужно использовать для расчета всех последующих отрезков
                double lMinValue = aValue(aFunctionValues[aFromIndex]);
                // The end index stops at Count minus aIntervals, leaving at least one point for
                // each remaining segment. The running minimum includes the end point itself. For
                // 0,1,2,3 with values 5,5,1,1, ending at 1 gives 1×5, plus 2×1 for the rest, total
                // 7. Ending at 2 gives 2×1 + 1×1 = 3.
                for (int i = aFromIndex + 1; i <= aFunctionValues.Count - aIntervals; i++)
                {
                    lMinValue = Math.Min(lMinValue, aValue(aFunctionValues[i])); // Значение должно было быть сохранено, чтобы быть использованным для расчета
                    FindMaxSquare(aFunctionValues, aArgument, aValue, aIntervals - 1,
                        (aArgument(aFunctionValues[i]) - aArgument(aFunctionValues[aFromIndex])) * lMinValue + aPrevSquare, i, aData);
                }
            }
        }
        #endregion
        #endregion
        /// <summary>
        /// Does nothing in the base class; derived operations override it.
        /// </summary>
        public virtual void ApplyToOperation() { }


        /// <summary>
        /// The base class returns an empty string; derived operations supply their own text.
        /// </summary>
        [DisplayNameRes(typeof(Resources), "Recommendation")]
        public virtual string Recommendations
        {
            get
            {
                return string.Empty;
            }
        }


        [NotMapped, DisplayNameRes(typeof(Resources), "OWatShoe")]
        public Range OWatShoe
        {
            get
            {
                // The shoe depth starts as the rig's FstSectionDepth. Earlier cased intervals are
                // walked in DrilledIntervals order until the current interval is reached. Each one
                // whose casing top lies above its branch point with the current wellbore sets the
                // shoe to the smaller of branch point and casing shoe, so the last match wins.
                // Shoe 1200 with branch point 3000 gives 1200; with branch point 800 it gives 800.
                double? lShoeMD = Owner.Rig.FstSectionDepth;
                if (Interval != null)
                {
                    if (Interval.Wellbore != null)
                    {
                        foreach (var item in Owner.DrilledIntervals)
                        {
                            if (item == Interval)
                                break;
                            if (item.Wellbore != null && item.CasingString != null)
                            {
                                double branchPoint = Wellbore.GetBranchPoint(Interval.Wellbore, item.Wellbore);
                                if (item.CasingString._TopMD < branchPoint)
                                    lShoeMD = Math.Min(branchPoint, item.CasingString._ShoeMD);
                            }
                        }
                    }
                }

                // Returns no window when no shoe depth is known or it is zero.
                if (!lShoeMD.HasValue || lShoeMD.Value == 0)
                    return null;

                Range lResult = new Range();
                // The MD is converted to TVD through the interval's wellbore when there is one;
                // otherwise the MD itself is used as TVD.
                double lShoeTVD = Interval != null && Interval.Wellbore != null ? Interval.Wellbore.GetTVD(lShoeMD.Value) : lShoeMD.Value;

                lResult.domainId = 12000;
                // The lower bound is the pore profile's equivalent density at the shoe TVD raised
                // by the margin, and the upper bound is the fracture value lowered by it.
                lResult._Min = CoreExtensions.GetIntermediate(Owner.PorePressureProfile, aValue => aValue._TVD, aValue => aValue._EqDensity, lShoeTVD, true) + _ECDSafetyMargin;
                lResult._Max = CoreExtensions.GetIntermediate(Owner.FracturePressureProfile, aValue => aValue._TVD, aValue => aValue._EqDensity, lShoeTVD, true) - _ECDSafetyMargin;

                return lResult;
            }
        }


        [NotMapped, DisplayNameRes(typeof(Resources), "OWatBottom")]
        public Range OWatBottom
        {
            get
            {
                // Same window as OWatShoe but at the stored hole depth, and a range is always
                // returned, even for depth 0.
                Range lResult = new Range();
                lResult.domainId = 12000;
                double lBottomTVD = Interval != null && Interval.Wellbore != null ? Interval.Wellbore.GetTVD(_BottomHoleMD) : _BottomHoleMD;
                lResult._Min = CoreExtensions.GetIntermediate(Owner.PorePressureProfile, aValue => aValue._TVD, aValue => aValue._EqDensity, lBottomTVD, true) + _ECDSafetyMargin;
                lResult._Max = CoreExtensions.GetIntermediate(Owner.FracturePressureProfile, aValue => aValue._TVD, aValue => aValue._EqDensity, lBottomTVD, true) - _ECDSafetyMargin;
                return lResult;
            }
        }
        #endregion

        /// <summary>
        /// The base handling runs first. OWatShoe and OWatBottom are re-raised because both depend
        /// on _ECDSafetyMargin, and they are not in InitialDataProperties. A listed change calls
        /// InitialDataChanged at once in auto mode; otherwise it only sets the pending flag, so
        /// several changes while stopped collapse into one later call.
        /// </summary>
        public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
        {
            base._PropertyChanged(aProperty);
            if (aProperty.PropertyName.Equals(nameof(ECDSafetyMargin)))
            {
                _PropertyChanged(nameof(OWatShoe));
                _PropertyChanged(nameof(OWatBottom));
            }

            if (InitialDataProperties.Contains(aProperty.PropertyName))
            {
                if (autoRecalculate)
                {
                    InitialDataChanged();
                    needToRecalculate = false;
                }
                else
                    needToRecalculate = true;
            }
        }

        /// <summary>
        /// Empty in the base class. Derived operations react here to changed initial data.
        /// </summary>
        protected virtual void InitialDataChanged()
        {
        }

        /// <summary>
        /// New objects get the current time as creation date and have _UseInPLCCuttings switched on
        /// in the settings.
        /// </summary>
        public override void FillNew()
        {
            base.FillNew();
            _CreationDate = DateTime.Now;
            settings._UseInPLCCuttings = true;
        }

        /// <summary>
        /// The pending flag is cleared too, so only changes made after this call can cause a
        /// recalculation on resume.
        /// </summary>
        public void StopAutoRecalculate()
        {
            autoRecalculate = false;
            needToRecalculate = false;
        }

        /// <summary>
        /// Calls InitialDataChanged once if any listed property changed while stopped, unless the
        /// caller asks to skip it. The flag is cleared either way.
        /// </summary>
        public void ResumeAutoRecalculate(bool IgnoreNeedToRecalculate = false)
        {
            autoRecalculate = true;
            if (needToRecalculate && !IgnoreNeedToRecalculate)
                InitialDataChanged();
            needToRecalculate = false;
        }


        /// <summary>
        /// Shows the display name of the runtime type, so derived operations show their own names.
        /// </summary>
        public override string ToString()
        {
            return GetType().GetDisplayName();
        }

        #region Проверка глубины забоя.   
        /// <summary>
        /// Контроллер на соответствия начальной глубины типу операции.
        /// </summary>
        public class HoleDepthController : CustomErrorController
        {
            /// <summary>
            /// The object whose stored hole depth and interval are checked, read on every Check and
            /// Description call.
            /// </summary>
            private CustomOptimization inspectedObject;

            public HoleDepthController(CustomOptimization aInspectedObject)
            {
                inspectedObject = aInspectedObject;
            }

            public override int Code
            {
                get
                {
                    // Offset 1 above SimulationError.InitialExtraCode.
                    return SimulationError.InitialExtraCode + 1;
                }
            }

            public override string Description
            {
                get
                {
                    // Interval is dereferenced without a null test. That holds when Check has
                    // failed, since Check passes whenever Interval is null.
                    string lTestDescription = string.Format(Resources.ValueOfFIeldInsideRange_F4, Resources.HoleDepth, inspectedObject.Interval.TopMD, inspectedObject.Interval.BottomMD, EFCore.Domain.GetCurrentOUMSymbol(null, SimulatorContext.DomainIds.DepthAndLength));
                    if (inspectedObject.calculator != null)
                    {
                        // The hole depth is clamped into the interval: 2600 in an interval of
                        // 1000–2500 gives 2500, and 800 gives 1000. The note is appended only when
                        // the inspected object already has a cached calculator.
                        double lValue = Math.Min(Math.Max(inspectedObject.BottomHoleMD, inspectedObject.Interval.TopMD), inspectedObject.Interval.BottomMD);
                        lTestDescription += ". ";
                        lTestDescription += String.Format(Resources.InsteadWillBeUsed_F2, lValue, EFCore.Domain.GetCurrentOUMSymbol(null, SimulatorContext.DomainIds.DepthAndLength));
                    }
                    return lTestDescription;
                }
            }

            public override SEType ErrorType
            {
                get
                {
                    // Reported as a warning.
                    return SEType.Warning;
                }
            }

            public override string Id
            {
                get
                {
                    return "DMT";
                }
            }

            public override bool Check()
            {
                // With no interval there is nothing to compare against, so the check passes.
                if (inspectedObject.Interval == null)
                    return true;
                // Both bounds are inclusive and compare stored values, not the unit-converted
                // display values.
                return inspectedObject._BottomHoleMD >= inspectedObject.Interval._TopMD &&
                    inspectedObject._BottomHoleMD <= inspectedObject.Interval._BottomMD;
            }
        }
        /// <summary>
        /// Проверка на наличие начальной глубины операции в пределах глубины бурения.
        /// <param name="value">Проверяемый параметр.</param>
        /// </summary>
        public static ValidationResult HoleDepthValidation(double value, ValidationContext context)
        {
            // При зачистке ошибок не нужно проверять область определения.
            if (ValidatingByContext) return ValidationResult.Success;
            // Runs the same check as the process pre-check on the object being validated. A
            // failure returns the controller's description as the message; otherwise null is
            // returned.
            HoleDepthController lController = new HoleDepthController(context.ObjectInstance as CustomOptimization);
            return !lController.Check() ? new ValidationResult(lController.Description) : null;
        }
        #endregion

        #region Владелец
        /// <summary>
        /// Backs both Owner and OwnerId.
        /// </summary>
        [Browsable(false)]
        public EFOwnership<Project, CustomOptimization> _Owner { get; private set; }
        /// <summary>
        /// Внешний ключ на владельца свойств.
        /// </summary>
        [Browsable(false), IndexAttribute("IX_Calculation_Name", 2, IsUnique = true)]
        public long? OwnerId { get { return _Owner.OwnerId; } set { _Owner.OwnerId = value; } }
        /// <summary>
        /// Владелец свойств.
        /// </summary>
        [DisplayNameRes(typeof(Resources), "Project")]
        public Project Owner { get { return _Owner.Owner; } set { _Owner.Owner = value; } }

        /// <summary>
        /// Static expression given to the ownership helper in the constructor to identify the Owner
        /// property.
        /// </summary>
        private static Expression<Func<CustomOptimization, Project>> ownerProperty = t => t.Owner;
        #endregion

        #region Ссылка на интервал
        /// <summary>
        /// Ссылка на интервал находящегося в координатном поле.
        /// </summary>
        [Browsable(false), NotMapped]
        public EFCore.EFLink<CustomOptimization, DrillingInterval> IntervalLink { get; set; }
        /// <summary>
        /// Ссылка на идентификатор интервала на который ссылается объект.
        /// </summary>
        [Browsable(false)]
        public long? _IntervalId
        {
            get
            {
                // The stored interval id comes from the link, so id and entity stay in one place.
                return IntervalLink.Id;
            }
            set
            {
                IntervalLink.Id = value;
            }
        }
        /// <summary>
        /// Интервал ссылка на который лежит в основе объекта.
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
                // Goes through OnContextLoad rather than the link's Entity setter.
                IntervalLink.OnContextLoad(value);
            }
        }
        /// <summary>
        /// Интервал ссылка на который лежит в основе объекта.
        /// </summary>
        [NotMapped, DisplayNameRes(typeof(Resources), "Interval")]
        public DrillingInterval Interval
        {
            get
            {
                return _Interval;
            }
            set
            {
                // Changes the interval through SetValue onto the link's Entity, unlike the
                // stored-member setter above, which uses OnContextLoad.
                SetValue(_Interval, value, v => IntervalLink.Entity = v);
            }
        }
        #endregion

        #region Ссылка на колонну бурильных труб
        /// <summary>
        ///Ссылка на колонну бурильных труб.
        /// </summary>
        [Browsable(false), NotMapped]
        public EFCore.EFLink<CustomOptimization, DrillString> DrillStringLink { get; set; }
        /// <summary>
        ///Ссылка на идентификатор колонны бурильных труб.
        /// </summary>
        [Browsable(false)]
        public long? _DrillStringId
        {
            get
            {
                // The stored drill string id comes from the link.
                return DrillStringLink.Id;
            }
            set
            {
                DrillStringLink.Id = value;
            }
        }
        /// <summary>
        ///Ссылка на колонну бурильных труб.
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
                // Goes through OnContextLoad rather than the link's Entity setter.
                DrillStringLink.OnContextLoad(value);
            }
        }
        /// <summary>
        ///Ссылка на колонну бурильных труб.
        /// </summary>
        [NotMapped, DisplayNameRes(typeof(Resources), "DrillString")]
        public DrillString DrillString
        {
            get
            {
                return _DrillString;
            }
            set
            {
                // Changes the drill string through SetValue onto the link's Entity.
                SetValue(_DrillString, value, v => DrillStringLink.Entity = v);
            }
        }

        #endregion        

        #region Глубина забоя.        
        /// <summary>
        /// Stored hole depth. It becomes the process's initial depth and is also used by
        /// HoleDepthController and OWatBottom.
        /// </summary>
        [Browsable(false)]
        public double _BottomHoleMD { get; set; }

        /// <summary>
        /// Validated by HoleDepthValidation against the selected interval; the property reads and
        /// writes in the DepthAndLength domain.
        /// </summary>
        [NotMapped, DisplayNameRes(typeof(Resources), "HoleMD"), CustomValidation(typeof(CustomOptimization), "HoleDepthValidation")]
        public double BottomHoleMD
        {
            get
            {
                return GetMeasured(_BottomHoleMD, SimulatorContext.DomainIds.DepthAndLength);
            }
            set
            {
                SetMeasured(BottomHoleMD, value, v => _BottomHoleMD = v, SimulatorContext.DomainIds.DepthAndLength);
            }
        }
        #endregion

        #region Наименование, описание и дата создания.
        /// <summary>
        /// Column 1 of the unique index IX_Calculation_Name, with OwnerId as column 2, so a name is
        /// unique within one owning project.
        /// </summary>
        [Browsable(false), MaxLength(450), IndexAttribute("IX_Calculation_Name", 1, IsUnique = true)]
        public string _Name { get; set; }
        /// <summary>
        /// Marked Required for validation.
        /// </summary>
        [NotMapped, DisplayNameRes(typeof(Resources), "Name"), EFCore.ValidationExt.Required]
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
        [NotMapped, DisplayNameRes(typeof(Resources), "Description")]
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
        /// <summary>
        /// Set by FillNew and shown read-only through CreationDate.
        /// </summary>
        [Browsable(false)]
        public DateTime _CreationDate { get; set; }
        [NotMapped, DisplayNameRes(typeof(Resources), "CreationDate")]
        public DateTime CreationDate { get { return _CreationDate; } }
        #endregion

        #region Коллекция жидкостей той или иной принадлежностей.
        /// <summary>
        /// The raw list, used by the constructor wiring and by the fluidsProperty expression.
        /// </summary>
        [Browsable(false)]
        public EFList<CustomOptimization, FluidInHole> _FluidsInHole { get; private set; }
        /// <summary>
        /// Ожидаемые жидкости   
        /// </summary>
        [NotMapped, DisplayNameRes(typeof(Resources), "FluidsInHole")]
        public EFList<CustomOptimization, FluidInHole> FluidsInHole
        {
            get
            {
                // LoadData runs on every read, including each FirstOrDefault call inside the fluid
                // loop of InitializeSimulationProcess.
                _FluidsInHole.LoadData();
                return _FluidsInHole;
            }
        }
        /// <summary>
        /// Static expression given to the list in the constructor to identify this collection.
        /// </summary>
        private static Expression<Func<CustomOptimization, ICollection<FluidInHole>>> fluidsProperty = t => t._FluidsInHole;
        #endregion

        #region Свойства объекта
        [DisplayNameRes(typeof(Resources), "DrillingSolids")]
        public Cuttings DrillingSolids
        {
            get
            {
                // Returns the single instance that the constructor subscribed to, so edits made
                // through it raise DrillingSolids.
                return drillingSolids;
            }
            private set
            {
                // Copies values in, so the subscribed instance is kept.
                drillingSolids.ReadFrom(value);
            }
        }
        #endregion
    }
}
