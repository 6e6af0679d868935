/*
 * Runs a single tripping simulation over an interval and, for each trial mud weight in the
 * interval's input matrix, stores a maximum allowable running speed and ECD margins for the
 * configured trip speeds. The constructor prepares a SimulationProcess whose only operation is a
 * constant-speed trip from `from` to `to`, then recalculates it once. Write moves the bit to the
 * last hole-depth record, gets an output row from the writeTo callback and loops over mud weights.
 * For each mud weight it runs the speed search through CheckSpeed and then calls
 * UpdateTrippingData. All methods change the shared sP (mud weight, running speed, bit position),
 * so each result depends on the state left by earlier calls.
 */
using CalcLibrary;
using System;
using System.Linq;

namespace SimulatorModel
{
    public class TrippingHandler
    {
        /// <summary>
        /// Supplies the SetOfValues row for a hole-depth record; Write puts the speed found for mud
        /// weight slot i into its _Value{i}.
        /// </summary>
        Func<DataAtHoleDepth, SetOfValues> writeTo;
        public SimulationProcess sP;
        IntervalDrillingMap drillingMap;
        public TrippingHandler(IntervalDrillingMap drillingMap, double from, double to, Func<DataAtHoleDepth, SetOfValues> writeTo, DrillString column = null, ColumnEndType columnEnd = ColumnEndType.CloseEnd)
        {
            this.drillingMap = drillingMap;
            SimulationProcess sp = null;
            this.writeTo = writeTo;
            // sP is null here and is filled through the ref argument.
            drillingMap.InitializeSimulationProcess(ref sp);
            sp._InitialBitPosition = from;
            sp._InitialDepth = drillingMap.Interval._BottomMD;
            // The ECDController is built with null only to read its error code, which this process
            // then ignores.
            sp.IgnoredErrors.Add(new ECDController(null).Code);
            // Clearing first leaves the trip as the only operation, which later code reads through
            // Operations[0] and FirstOrDefault.
            sp.Operations.Clear();
            var tripping = sp.Operations.Add<OptTripping>();
            tripping._Progress = 0;
            tripping._Mode = TrippingMode.ConstantSpeed;
            var current = sp.Operations.FirstOrDefault() as OptTripping;
            current.internalFromDepth = from;
            current._ToDepth = to;
            // Starts at a near-zero speed; UpdateTrippingData sets each configured speed before it
            // recalculates.
            current._RunningSpeed = 1e-6;
            current._ColumnEnd = columnEnd;
            if (column != null)
            {
                sp.Column = column;
            }
            sp.Recalculate(false);

            if (sp.WellConstruction == null)
            {
                sp._WellConstruction.ChildExist = true;
            }
            this.sP = sp;
        }
        /// <summary>
        /// The trip type is POOH when moving up. Otherwise it is a casing run (open-end or
        /// closed-end) for a casing string, and RIH for anything else. With no speed row for that
        /// type, it returns before adding a record. Otherwise it records the smallest margin at or
        /// below the shoe for each configured speed. Pulling out uses ECD minus pore density;
        /// running in uses fracture density minus ECD. Example: when pulling out, rows with ECD
        /// 1.30/pore 1.10 and ECD 1.25/pore 1.15 give a margin of 0.10.
        /// </summary>
        public void UpdateTrippingData(double mudWeight)
        {
            TypeOfTripping tot = TypeOfTripping.RIH;
            if (((sP.CurrentActivity as OptTripping).Direction == Uom.VerticalDirection.Up))
                tot = TypeOfTripping.POOH;
            else if (sP.Column._ColumnType == ColumnType.CasingString)
            {
                if ((sP.CurrentActivity as OptTripping)._ColumnEnd == ColumnEndType.OpenEnd)
                    tot = TypeOfTripping.CasingRun_OE;
                else
                    tot = TypeOfTripping.CasingRun;
            }

            var sp = drillingMap.TrippingSpeeds.FirstOrDefault(t => t._TypeOfTrip == tot);
            if (sp == null) return;
            var tdata = drillingMap.TrippingDataVsBitDepth.Add(true);
            tdata._MudWeight = mudWeight;
            tdata._TypeOfTrip = tot;
            tdata._BitDepth = (sP.CurrentActivity as OptTripping)._BitPosition;

            // Reflection pairs speed slot _Value{i} with margin slot _Value{i}, so both types need
            // properties named _Value1 to _Value4.
            for (int i = 1; i <= 4; i++)
            {
                double? val = (double?)(sp.Values.GetType().GetProperty($"_Value{i}").GetValue(sp.Values, new object[0]));
                if (val.HasValue)
                {
                    (sP.Operations[0] as Tripping)._RunningSpeed = val.Value;
                    sP.Recalculate(false);
                    var depthData = sP.DataByDepth.Where(t => t._MD >= sP.WellConstruction._ShoeMD);
                    // With no rows at or below the shoe, that margin slot stays unset.
                    if (depthData.Count() > 0)
                    {
                        var eqmargin = (sP.CurrentActivity as OptTripping).Direction == Uom.VerticalDirection.Up ? depthData.Min(t => t.InsideAnnulas._ECD - t._PoreEqDensity) : depthData.Min(t => t._FractureEqDensity - t.InsideAnnulas._ECD);
                        tdata.ECDMargin.GetType().GetProperty($"_Value{i}").SetValue(tdata.ECDMargin, eqmargin, new object[0]);
                    }
                }
            }
        }
        /// <summary>
        /// DataVsHoleDepth needs at least one record, because the bit is moved to its last MD
        /// before the mud-weight row is checked.
        /// </summary>
        public void Write()
        {
            var paramMudWeight = drillingMap.InputMatrix.FirstOrDefault(t => t.Parameter == VPType.MudWeight);
            var DATVHD = drillingMap.DataVsHoleDepth.LastOrDefault();
            (sP.Operations.FirstOrDefault() as OptTripping)._BitPosition = DATVHD._MD;
            if (paramMudWeight == null)
                return;
            var sov = writeTo(DATVHD);
            for (int i = 1; i <= 4; i++)
            {
                double? val = (double?)(paramMudWeight.GetType().GetProperty($"_Value{i}").GetValue(paramMudWeight, new object[0]));
                if (val.HasValue)
                {
                    sP.InitialFluids.FirstOrDefault().Fluid._MudWeight = val.Value;
                    // If _MaximumVelocity is not positive, no speed is written, but the margins
                    // are still computed.
                    if (drillingMap._MaximumVelocity > 0)
                    {
                        // The search starts at half the maximum velocity and gets one thousandth
                        // of it as its third argument; for example, a maximum of 2 gives 1 and
                        // 0.002.
                        var va = CustomOptimization.GetMaximumAllowable(drillingMap._MaximumVelocity / 2, new CustomOptimization.Verification(CheckSpeed), drillingMap._MaximumVelocity / 1000);
                        sov.GetType().GetProperty($"_Value{i}").SetValue(sov, va.Value, new object[0]);
                    }
                    UpdateTrippingData(val.Value);
                }
            }
        }
        /// <summary>
        /// This is the verification callback for the optimizer; it checks speeds against this
        /// handler's process and the map's maximum velocity.
        /// </summary>
        public int CheckSpeed(ref double aSpeed, ref int aCode)
        {
            return TrippingOptimization.CheckSpeed(ref aSpeed, ref aCode, sP, drillingMap._MaximumVelocity);
        }
    }
}
