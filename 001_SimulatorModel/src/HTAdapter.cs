/*
 * Feeds a heat-transfer calculator with well, drill-string, mud and rock data from one simulation
 * process, and keeps the calculator's temperature grid. The calculator calls the IDataSource
 * members, which convert the process's metric data (metres, millimetres, Celsius, kPa, SI thermal
 * units) into feet, Fahrenheit, psi and imperial thermal units. GetRadiuses caches averaged
 * diameters that FillInitialData relies on to classify grid cells. Reset or Restore starts the
 * grid, and Recalculate advances it by the simulated time since the last run. Reset and
 * Recalculate store the grid as text in _ActualTempProfile, and Restore loads it back.
 */
using System;
using CalcLibrary;
using CalcLibrary.HeatTransfere;
using TimeProcess;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;

namespace SimulatorModel
{
    public class HTAdapter : CalcLibrary.HeatTransfere.IDataSource
    {
        /// <summary>
        /// The process that every callback reads from. It is also the owner under which
        /// initial-data warnings and errors are recorded.
        /// </summary>
        private SimulationProcess sp;

        /// <summary>
        /// Length-weighted average pipe inner diameter, pipe outer diameter and hole diameter, in
        /// millimetres. GetRadiuses sets them and FillInitialData uses them. While the pipe ID is
        /// still 0, every cell goes to the inside-pipe branch.
        /// </summary>
        private double tempPipeID;
        private double tempPipeOD;
        private double tempHoleSize;

        /// <summary>
        /// The constructor sets its DataSource to this adapter, so its runs call back into the
        /// IDataSource members below.
        /// </summary>
        private CalcLibrary.HeatTransfere.Calculator calculator = new Calculator();

        /// <summary>
        /// Simulation time up to which the grid has been advanced. Recalculate runs the calculator
        /// only for the time after this mark.
        /// </summary>
        private TimeSpan prevPosition = TimeSpan.Zero;

        public HTAdapter(SimulationProcess aSP)
        {
            sp = aSP;
         
            calculator.DataSource = this;
            prevPosition = aSP.Position;
        }

        /// <summary>
        /// Returns three radii in feet: pipe inner, pipe outer and hole. Column sections are walked
        /// from the last index toward the first, each counting its length until the hole depth is
        /// used up. If reached, section 0 takes whatever depth remains, whatever its own length.
        /// Example: hole depth 1000 m, section [1] 300 m and section [0] 5000 m gives 300 m for
        /// [1], then 700 m for [0].
        /// </summary>
        List<double> IDataSource.GetRadiuses()
        {
            List<double> retval = new List<double>();

            double depth = sp.WellConstruction._HoleDepth;

            List<KeyValuePair<double, Pipe>> pipeLengths = new List<KeyValuePair<double, Pipe>>();


            for (int i = sp.Column.Sections.Count - 1; i >= 0; i--)
            {
                if (depth <= 0d)
                    break;

                double length = sp.Column.Sections[i].Length;
                if ((i == 0) || (depth < length))
                    length = depth;

                depth = depth - length;

                pipeLengths.Add(new KeyValuePair<double, Pipe>(length, sp.Column.Sections[i].Pipe));

            }

            // Diameters are averaged with the counted lengths as weights, then converted to feet
            // and halved to give radii. The millimetre diameters stay cached for FillInitialData.
            tempPipeID = pipeLengths.GetWeightedAvg(t => t.Key, t => t.Value._ID);

            retval.Add(CalcLibrary.Converter.Length.mm_To_ft(tempPipeID) / 2);

            tempPipeOD = pipeLengths.GetWeightedAvg(t => t.Key, t => t.Value._OD);

            retval.Add(CalcLibrary.Converter.Length.mm_To_ft(tempPipeOD) / 2);


            // The hole diameter is weighted by hole-section lengths, not by the column walk above.
            tempHoleSize = sp.WellConstruction.HoleSections.GetWeightedAvg(t => t._Length, t => t._Diameter);

            retval.Add(CalcLibrary.Converter.Length.mm_To_ft(tempHoleSize) / 2);

            return retval;
        }

        double IDataSource.GetMaxDepth()
        {
            // Initial depth plus drilled progress, converted from metres to feet.
            return CalcLibrary.Converter.Length.m_to_ft(sp._CorrectedInitialDepth + sp._Progress);
        }

        double IDataSource.GetDepth()
        {
            return CalcLibrary.Converter.Length.m_to_ft(sp.WellConstruction._HoleDepth);
        }

        double IDataSource.GetFlowRate()
        {
            // Cubic metres per minute converted to cubic feet per hour.
            return CalcLibrary.Converter.FlowRate.m3pmin_to_ft3ph(sp.DrillingParameters._FlowRate);
        }

        #region heat transfere
        /// <summary>
        /// Classifies the grid cell at a depth and radial distance, both in feet, by comparing the
        /// distance with the cached diameters: inner cavity, pipe wall, annulus, then rock or sea
        /// water outside the hole. It then fills the cell's density, heat capacity and
        /// conductivity. Some cases are answered by calling this method again with another depth or
        /// distance.
        /// </summary>
        void IDataSource.FillInitialData(double aDepth, double aDistance, ref CalcLibrary.HeatTransfere.InitialData aInitialData)
        {
            //расчет идет в СИ
            aDepth = CalcLibrary.Converter.Length.ft_to_m(aDepth);
            // The radius is doubled and converted to millimetres so it compares directly with the
            // cached diameters. Example: 0.1 ft becomes 0.2 ft, about 61 mm.
            aDistance = CalcLibrary.Converter.Length.ft_to_mm(aDistance * 2);

            // A zero cached pipe ID (cache not yet filled, or a zero average) sends every cell
            // here. Mud density is interpolated from the inside-pipe data at this measured depth.
            if ((aDistance < tempPipeID) || (tempPipeID == 0))
            {
                //если расстояние меньше радиуса внутренней трубы, то это внутренняя полость:
                FillInitialData(ref aInitialData,
                    eCellType.InsidePipe,
                    Properties.Resources.MudInHole,
                    sp.DataByDepth.GetIntermediate(t => t._MD, t => t.InsidePipe._LMW, aDepth),
                    (sp.InitialMud.Details as MudDetails)._SpHeatCapacity.GetValueOrDefault(),
                    (sp.InitialMud.Details as MudDetails)._ThermalConductivity.GetValueOrDefault());
                //если глубже долота, то там воздух:
                if (aDepth > sp.WellConstruction._BitDepth)
                    aInitialData.Type = CalcLibrary.HeatTransfere.eCellType.Atmosphere;
            }
            else
                if (aDistance < tempPipeOD)
            {
                //изменения начинаются в районе труб:
                var pipe = sp.WellConstruction.PipeSections.FirstOrDefault(t => (Math.Round(t._Top, 4) < aDepth) && (Math.Round(t._Bottom, 4) >= aDepth));
                // A pipe section matches when its rounded top lies strictly above the depth and
                // its rounded bottom at or below it. With no match, the cell is re-entered at
                // distance 0, which lands in the inner-cavity branch: mud data, with the type
                // changed to atmosphere below the bit. The depth goes from metres to feet and back
                // in that call.
                if (pipe != null)
                {
                    // Steel-grade properties replace the pipe type's defaults when a grade is set.
                    // Any non-positive property then falls back to the three fixed values passed
                    // last, with a warning.
                    PhysicalProperties pp = pipe.Pipe.PipeType.DefaultProps;
                    if (pipe.Pipe.SteelGrade != null)
                        pp = pipe.Pipe.SteelGrade.PhysicalProperties;
                    FillInitialData(ref aInitialData, eCellType.Casing,
                        pipe.Pipe.ToString(),
                        pp._Density,
                        pp._SpecificHeatCapacity,
                        pp._ThermalConductivity, 7850, 400, 25.3);
                }
                else
                    //если труб не обнаружено, то это воздух. С воздухом нет расхождения по нулевой глубине
                    ((IDataSource)this).FillInitialData(CalcLibrary.Converter.Length.m_to_ft(aDepth), 0, ref aInitialData);
            }
            else
                if (aDistance < tempHoleSize)
            {
                //если расстояние меньше радиуса ствола, то если над долотом, то там буровой раствор в затрубной полости:
                if (aDepth <= sp.WellConstruction._BitDepth)
                {
                    // Within the hole diameter and not below the bit, the cell is annular mud,
                    // with density interpolated from the annulus data. Below the bit it is
                    // re-entered at distance 0, as in the pipe branch.
                    FillInitialData(ref aInitialData,
                        eCellType.Annular,
                        Properties.Resources.MudInHole,
                        sp.DataByDepth.GetIntermediate(t => t._MD, t => t.InsideAnnulas._LMW, aDepth),
                        (sp.InitialMud.Details as MudDetails)._SpHeatCapacity.GetValueOrDefault(),
                        (sp.InitialMud.Details as MudDetails)._ThermalConductivity.GetValueOrDefault());
                }
                else
                    //и воздух под долотом
                    ((IDataSource)this).FillInitialData(CalcLibrary.Converter.Length.m_to_ft(aDepth), 0, ref aInitialData);
            }
            else
            {
                //в остальных случаях это (если не воздух) нетронутая порода:
                aInitialData.Type = eCellType.Rock;
                //начиная с глубины 0:
                if (aDepth < sp.Project.Rig._AirGap)
                {//---если выше точек отсчета, то берем значения из точек ближе к точке отсчета
                    // Above the air gap the depth is replaced by a reference depth and the cell is
                    // re-entered. With sea depth above 0, the reference is the midpoint of air gap
                    // and RKB depth (e.g. 20 and 120 give 70), which falls in the sea-water band
                    // when the air gap is not deeper than RKB. Otherwise it is RKB depth plus 1,
                    // which reaches the lithology lookup. The distance passed back still lies
                    // outside the hole, so the call returns to this rock branch.
                    double depth = sp.Project.Rig._SeaDepth > 0?(sp.Project.Rig._AirGap + sp.Project.Rig._RKBDepth) / 2:sp.Project.Rig._RKBDepth +1;
                    ((IDataSource)this).FillInitialData(CalcLibrary.Converter.Length.m_to_ft(depth), CalcLibrary.Converter.Length.mm_To_ft(aDistance), ref aInitialData);
                }
                else
                    //---если ниже воздушного зазора, то берем значения для морской воды.
                    if ((aDepth >= sp.Project.Rig._AirGap) && (aDepth <= sp.Project.Rig._RKBDepth))
                {
                    // Between the air gap and RKB depth, the cell keeps the rock type but takes
                    // fixed sea-water density, heat capacity and conductivity.
                    FillInitialData(ref aInitialData,
                        eCellType.Rock,
                        Properties.Resources.SeaWater,
                        1025.0,
                        4003.0,
                        CalcLibrary.Converter.ThermalConductivity.WattMeterKelvin_to_WattMeterCelcius(0.6)
                        );
                }
                else
                {
                    //а ниже RKB - берем из проектных данных из интервала, куда входит выбранная глубина:
                    double lDepth = aDepth;  //по умолчанию буровые ведут теперь по глубине
                    // Lithology layers are looked up by true vertical depth, so the measured depth
                    // is first converted through the wellbore. A layer matches when top < TVD ≤
                    // bottom.
                    lDepth = sp.Interval.Wellbore.GetTVD(lDepth);
                    var layer = sp.Project.Lithology.FirstOrDefault(t => (t._Top < lDepth) && (t._Bottom >= lDepth));
                    // Rock density is specific gravity times 1000, e.g. 2.5 gives 2500 kg/m³. A
                    // missing layer or rock raises a critical error, which by default throws
                    // SimulationErrorException out of this method. If its code is ignored, the
                    // cell is left typed as rock with its properties untouched.
                    if ((layer != null) && (layer.Rock != null))
                    {
                        FillInitialData(ref aInitialData,
                            eCellType.Rock,
                            string.Format(Properties.Resources.Rock_F1, layer.Rock.Name),
                            layer.Rock._SpecificGravity * 1000,
                            layer.Rock._SpecificHeatCapacity,
                            layer.Rock._ThermalConductivity);
                    }
                    else
                        SimulationError.HandleError(sp, new InitialDataError(Properties.Resources.LithologyDataForEntireDepthRange, "Lithology"));
                }
            }
        }

        /// <summary>
        /// Sets the cell type, then checks density, heat capacity and conductivity in that order. A
        /// non-positive value takes its default with a warning. With no default, the method records
        /// a critical error and stops, leaving the later properties unset. Inputs are SI and are
        /// stored as lb/ft³, Btu/(lb·°F) and Btu/(h·ft·°F). It returns false only when the critical
        /// error did not throw, that is, when its code is ignored.
        /// </summary>
        private bool FillInitialData(ref CalcLibrary.HeatTransfere.InitialData aInitialData, eCellType aCellType, string aDataSource, double aDensity, double aSpHeatCapacity, double aThermalConductivity, double? aDefaultDensity = null, double? aDefaultSpHeatCapacity = null, double? aDefaultThermalConductivity = null)
        {
            aInitialData.Type = aCellType;

            if (aDensity <= 0)
            {
                if (aDefaultDensity.HasValue)
                {
                    aDensity = aDefaultDensity.Value;
                    // The property suffix on the id keeps one warning per property, because
                    // HandleError records each code and id pair only once.
                    SimulationError.HandleError(sp, new InitialDataWarning(string.Format(Properties.Resources.UnknownDensityDefaultValueUsed_F1, aDataSource), aDataSource + "_Den"));
                }
                else
                {
                    SimulationError.HandleError(sp, new InitialDataError(string.Format(Properties.Resources.UnknownDensity_F1, aDataSource), aDataSource));
                    return false;
                }
            }
            aInitialData.Density = CalcLibrary.Converter.Density.kgm3_to_lbft3(aDensity);

            if (aSpHeatCapacity <= 0)
            {
                if (aDefaultSpHeatCapacity.HasValue)
                {
                    aSpHeatCapacity = aDefaultSpHeatCapacity.Value;
                    SimulationError.HandleError(sp, new InitialDataWarning(string.Format(Properties.Resources.UnknownSpecificHeatCapacity_F1 + ". " + Properties.Resources.DefaultValueUsed, aDataSource), aDataSource + "_SHC"));
                }
                else
                {
                    SimulationError.HandleError(sp, new InitialDataError(string.Format(Properties.Resources.UnknownSpecificHeatCapacity_F1, aDataSource), aDataSource));
                    return false;
                }
            }
            aInitialData.HeatCapacity = CalcLibrary.Converter.SpecificHeatCapacity.JuonesKilogramDegKelvin_to_BtuPoundMassDegF(aSpHeatCapacity);

            if (aThermalConductivity <= 0)
            {
                if (aDefaultSpHeatCapacity.HasValue)
                {
                    aThermalConductivity = aDefaultThermalConductivity.Value;
                    SimulationError.HandleError(sp, new InitialDataWarning(string.Format(Properties.Resources.UnknownThermalConductivity_F1 + ". " + Properties.Resources.DefaultValueUsed, aDataSource), aDataSource + "_TC"));
                }
                else
                {
                    SimulationError.HandleError(sp, new InitialDataError(string.Format(Properties.Resources.UnknownThermalConductivity_F1, aDataSource), aDataSource));
                    return false;
                }
            }
            aInitialData.ThermConduc = CalcLibrary.Converter.ThermalConductivity.WattMeterCelcius_to_BtuHourFootFarenhite(aThermalConductivity);

            return true;
        }

        /// <summary>
        /// At the origin (depth and distance both 0) the inlet temperature is used directly.
        /// Elsewhere the depth is converted from feet to metres and then to TVD, and the project
        /// temperature profile is evaluated there, with the inlet temperature also passed in.
        /// Distance has no other effect on the result. The result is returned in Fahrenheit.
        /// </summary>
        double IDataSource.GetTemperature(double aDepth, double aDistance)
        {
            double retval = sp._InletTemperature;

            if ((aDepth != 0) || (aDistance != 0))
            {
                double depthInFact = sp.Interval.Wellbore.GetTVD(CalcLibrary.Converter.Length.ft_to_m(aDepth));
                retval = CalcLibrary.TemperatureGradient.Calculator.GetTemperatureAtDepth(sp.Project.TemperatureProfile, depthInFact, sp._InletTemperature);
            }
       return    CalcLibrary.Converter.Temperature.C_to_F(retval);

        }


        /// <summary>
        /// Pressure loss between two measured depths given in feet, summed from the annulus
        /// gradients and returned in psi.
        /// </summary>
        double IDataSource.GetAnnularPressureLoss(double aTop, double aBottom)
        {
            return CalcLibrary.Converter.Pressure.kPa_to_psi(PressureLoss(t => t.InsideAnnulas, CalcLibrary.Converter.Length.ft_to_m(aTop), CalcLibrary.Converter.Length.ft_to_m(aBottom)));
        }

        /// <summary>
        /// Same as the annulus version, using the inside-pipe gradients.
        /// </summary>
        double IDataSource.GetDrillStringPressureLoss(double aTop, double aBottom)
        {
            return CalcLibrary.Converter.Pressure.kPa_to_psi(PressureLoss(t => t.InsidePipe, CalcLibrary.Converter.Length.ft_to_m(aTop), CalcLibrary.Converter.Length.ft_to_m(aBottom)));
        }

        /// <summary>
        /// Returns the annulus data of the last depth point whose MD is at or above the given
        /// depth. The depth must not lie above the first point, or LastOrDefault yields null and
        /// the member access throws.
        /// </summary>
        CalcLibrary.Hydraulic.IRPMData IDataSource.GetAnnularMudData(double aDepth)
        {
            aDepth = CalcLibrary.Converter.Length.ft_to_m(aDepth);
            return sp.DataByDepth.LastOrDefault(t => t._MD <= aDepth).InsideAnnulas;
        }

        CalcLibrary.Hydraulic.IRPMData IDataSource.GetInsidePipeMudData(double aDepth)
        {
            aDepth = CalcLibrary.Converter.Length.ft_to_m(aDepth);
            return sp.DataByDepth.LastOrDefault(t => t._MD <= aDepth).InsidePipe;
        }

        double IDataSource.GetRPM()
        {
           return sp.DrillingParameters._RPM;
        }

        /// <summary>
        /// Motor speed is reported as the same RPM value from the drilling parameters.
        /// </summary>
        double IDataSource.GetMotorRPM()
        {
            return sp.DrillingParameters._RPM;
        }

        /// <summary>
        /// ROP from the drilling parameters, with its length part converted from metres to feet.
        /// </summary>
        double IDataSource.GetROP()
        {
            return CalcLibrary.Converter.Length.m_to_ft(sp.DrillingParameters._ROP);
        }

        double IDataSource.GetTorque()
        {
            return 0;
        }

        double IDataSource.GetTorqueOnBit()
        {
            return 0;
        }

        #endregion

        /// <summary>
        /// Integrates a pressure-loss gradient over DataByDepth between two measured depths in
        /// metres. Each interval between neighbouring points that overlaps the range adds its
        /// overlapping length times the gradient of its deeper point. Example: points at 0, 100 and
        /// 200 m with range 50–150 give 50·g(100) + 50·g(200). Points must be in MD order, and
        /// depth past the last point adds nothing.
        /// </summary>
        private double PressureLoss(Func<DepthData, HydraulicsData> aDataSource, double aFromDepth, double aToDepth)
        {
            var ddColumn = sp.DataByDepth;
            double retval = 0;
            for (int i = 1; i < ddColumn.Count; i++)
            {
                if (ddColumn[i]._MD <= aFromDepth)
                    continue;

                double startDepth = Math.Max(ddColumn[i - 1]._MD, aFromDepth);
                double length = Math.Min(ddColumn[i]._MD, aToDepth) - startDepth;

                retval += length * aDataSource(ddColumn[i])._PLGradient;

                // Stops once the segment that reaches the end depth has been added.
                if (ddColumn[i]._MD >= aToDepth)
                    break;
            }
            return retval;
        }

        /// <summary>
        /// Starts a fresh grid. It resets the time mark, sets the depth step in feet from the
        /// process step, initializes the calculator and stores the grid so a later Restore can
        /// reload it.
        /// </summary>
        internal void Reset()
        {
            prevPosition = sp.Position;

            calculator.DepthStep = CalcLibrary.Converter.Length.m_to_ft(sp._StepByDepth);
            calculator.InitializeData();

            WriteToActualTempProfile();
        }

        internal void Recalculate()
        {
            // Advances the grid by the whole seconds elapsed since the last run. If the elapsed
            // time is non-positive or rounds to 0 seconds (0.4 s, or 0.5 s, since midpoints round
            // to even), the method returns without moving prevPosition, so short steps accumulate.
            // Example: 2.6 s runs 3 seconds.
            TimeSpan duration = sp.Position - prevPosition;
            if (duration <= TimeSpan.Zero)
                return;


            long seconds = Convert.ToInt64(Math.Round(duration.TotalSeconds, 0));
            if (seconds <= 0)
                return;
            calculator.Execute(seconds);


            //---для случая, когда нет циркуляции скважины, то становят температуру на выходе равной температуре породы на этой глубине - только для последней ячейки 
            if (sp.DrillingParameters._FlowRate == 0)
                calculator.ResetLastColumnTemp();

            // The mark moves only after a run, and the rounding difference of this step is not
            // carried over.
            prevPosition = sp.Position;

            WriteToActualTempProfile();
        }

        /// <summary>
        /// Flattens CurrTemp row by row into one semicolon-separated string, using
        /// invariant-culture numbers so it parses the same on any locale. Element [i, j] goes to
        /// index columns·i + j. With 3 columns, [1, 2] lands at 5.
        /// </summary>
        private void WriteToActualTempProfile()
        {
            double[] profile = new double[calculator.CurrTemp.Length];
            for (int i = 0; i < calculator.CurrTemp.GetLength(0); i++)
                for (int j = 0; j < calculator.CurrTemp.GetLength(1); j++)
                    profile[calculator.CurrTemp.GetLength(1) * i + j] = calculator.CurrTemp[i, j];

            sp._ActualTempProfile = string.Join(";", (from p in profile select p.ToString(CultureInfo.InvariantCulture)).ToArray());
        }

        /// <summary>
        /// Reverses the flattening into CurrTemp, but only when the stored count equals the grid
        /// size. A grid of another size keeps its current values.
        /// </summary>
        private void ReadFromActualTempProfile()
        {
            Converter<string, double> pointConvertor = aValue => double.Parse(aValue, CultureInfo.InvariantCulture);
            double[] profile = Array.ConvertAll<string, double>(sp._ActualTempProfile.Split(';'), pointConvertor);

            if (profile != null)
                if (profile.Length == calculator.CurrTemp.Length)
                {
                    for (int i = 0; i < calculator.CurrTemp.GetLength(0); i++)
                        for (int j = 0; j < calculator.CurrTemp.GetLength(1); j++)
                            calculator.CurrTemp[i, j] = profile[calculator.CurrTemp.GetLength(1) * i + j];
                }
        }

        /// <summary>
        /// Reads the calculator's inside-pipe and annulus temperatures at the point's MD (converted
        /// to feet) and stores them in Celsius on that point.
        /// </summary>
        internal void AppyTemperatureData(DepthData ldd)
        {
            ldd.InsidePipe._Temperature = CalcLibrary.Converter.Temperature.F_to_C(calculator.GetTempInsidePipe(CalcLibrary.Converter.Length.m_to_ft(ldd._MD)));
            ldd.InsideAnnulas._Temperature = CalcLibrary.Converter.Temperature.F_to_C(calculator.GetTempAnnularSection(CalcLibrary.Converter.Length.m_to_ft(ldd._MD)));
        }


        /// <summary>
        /// Resumes from saved state. The profile is loaded after InitializeData, so where the sizes
        /// match, the loaded values are the last ones written into CurrTemp.
        /// </summary>
        internal void Restore()
        {
            prevPosition = sp.Position;
            calculator.InitializeData();
            ReadFromActualTempProfile();
        }


        /// <summary>
        /// Warning record created by FillInitialData when a default replaces an unknown property.
        /// Check always returns false, so HandleError records it unless its code is ignored.
        /// </summary>
        internal class InitialDataWarning : CustomErrorController
        {
            private string message;
            private string id;

            internal InitialDataWarning(string aMessage, string aId)
            {
                message = aMessage;
                id = aId;
            }

            public override int Code
            {
                get { return -101; }
            }

            public override string Description
            {
                get { return string.Format(Properties.Resources.HeatTransferCalculation_TS_F1, message); }
            }

            public override SEType ErrorType
            {
                get { return SEType.Warning; }
            }

            public override string Id
            {
                get { return id; }
            }

            public override bool Check()
            {
                return false;
            }
        }

        /// <summary>
        /// Critical counterpart with its own code. HandleError throws SimulationErrorException for
        /// it unless throwing is turned off or the code is ignored.
        /// </summary>
        internal class InitialDataError : CustomErrorController
        {
            private string message;
            private string id;

            internal InitialDataError(string aMessage, string aId)
            {
                message = aMessage;
                id = aId;
            }

            public override int Code
            {
                get { return -102; }
            }

            public override string Description
            {
                get { return string.Format(Properties.Resources.HeatTransferCalculation_TS_F1, message); }
            }

            public override SEType ErrorType
            {
                get { return SEType.Critical; }
            }

            public override string Id
            {
                get { return id; }
            }

            public override bool Check()
            {
                return false;
            }
        }

    }
}
