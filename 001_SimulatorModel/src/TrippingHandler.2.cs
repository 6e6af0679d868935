/*
 * Runs a tripping-only simulation over one drilling interval to fill in results for each mud
 * weight. The constructor prepares sP with a single tripping operation. For each mud weight in the
 * interval's input matrix, Write sets the initial fluid and, when a maximum velocity is set,
 * searches for the highest allowable running speed through CheckSpeed and stores it in the row
 * that writeTo returns. Write then calls UpdateTrippingData, which reruns the simulation at each
 * configured trip speed and records ECD margins.
 */
using System;
using System.Linq;

namespace SimulatorModel {
  public class TrippingHandler {
    private Func<DataAtHoleDepth, SetOfValues> writeTo;

    public SimulationProcess sP;
    IntervalDrillingMap drillingMap;

    public TrippingHandler(IntervalDrillingMap drillingMap, double from, double to,  Func<DataAtHoleDepth, SetOfValues> writeTo, DrillString column = null, ColumnEndType columnEnd = ColumnEndType.CloseEnd)
    {
      this.drillingMap = drillingMap;
      SimulationProcess sP = null;
      this.writeTo = writeTo;
      // InitializeSimulationProcess fills the local sP. The field is assigned only at the end,
      // after the first Recalculate.
      drillingMap.InitializeSimulationProcess(ref sP);
      sP._InitialBitPosition = from;
      sP._InitialDepth = drillingMap.Interval._BottomMD;
      sP.IgnoredErrors.Add(new ECDController(null).Code);
      // Operations is emptied so that the tripping step added next is the first operation, which
      // the later lookups by FirstOrDefault and by index 0 depend on.
      sP.Operations.Clear();

      var oTripping = sP.Operations.Add<OptTripping>();
      oTripping._Progress = 0;
      oTripping._Mode = TrippingMode.ConstantSpeed;

      var spt = sP.Operations.FirstOrDefault() as OptTripping;
      spt.internalFromDepth = from;
      spt._ToDepth = to;
      spt._RunningSpeed = 1E-06;
      spt._ColumnEnd = columnEnd;

      if (column != null)
        sP.Column = column;

      sP.Recalculate(false);
      if (sP.WellConstruction == null)
        sP._WellConstruction.ChildExist = true;

      this.sP = sP;
    }

    

    public void UpdateTrippingData(double mudWeight) 
    {
      var trippingSpeeds = drillingMap.TrippingSpeeds;
      TypeOfTripping type = TypeOfTripping.RIH;

      // Pulling out gives POOH. Running a casing string gives CasingRun_OE or CasingRun, depending
      // on the column end. Any other run gives RIH.
      if ((sP.CurrentActivity as OptTripping).Direction == TrippingDirection.Pulling)
        type = TypeOfTripping.POOH;
      else if (sP.Column._ColumnType == ColumnType.CasingString) {
        if ((sP.CurrentActivity as OptTripping)._ColumnEnd == ColumnEndType.OpenEnd)
          type = TypeOfTripping.CasingRun_OE;
        else
          type = TypeOfTripping.CasingRun;
      }

      var speedRange = trippingSpeeds.FirstOrDefault(t => t._TypeOfTrip == type);
      // Without a speed range for this trip type, no data row is added.
      if (speedRange == null)
        return;

      var dataCol = drillingMap.TrippingDataVsBitDepth.Add(true);
      dataCol._MudWeight = mudWeight;
      dataCol._TypeOfTrip = type;
      dataCol._BitDepth = (sP.CurrentActivity as OptTripping)._BitPosition;
      for (int i = 1; i <= 4; i++) {
        // The speed slots are read by reflection as _Value1 to _Value4, so those properties must
        // keep these names and their nullable double type.
        var speed = (double?)speedRange.Values.GetType().GetProperty(string.Format("_Value{0}", i)).GetValue(speedRange.Values, null);
        if (speed.HasValue) {
          (sP.Operations[0] as SimulatorModel.Tripping)._RunningSpeed = speed.Value;
          sP.Recalculate(false);
          // Only points at or below the shoe count. If there are none, this slot's margin is left
          // unset.
          var x = sP.DataByDepth.Where(t => t._MD >= sP.WellConstruction._ShoeMD);
          if (x.Count() > 0)
          {
            // When pulling, the margin is the smallest ECD minus pore density; when running, it is
            // the smallest fracture density minus ECD. For example, pulling points with ECD 1.30
            // over pore 1.20 and ECD 1.25 over pore 1.22 give 0.10 and 0.03, so 0.03 is stored in
            // the matching ECDMargin slot.
            var ecdMargin = (sP.CurrentActivity as OptTripping).Direction == TrippingDirection.Pulling ?
                            x.Min(t => t.InsideAnnulas._ECD - t._PoreEqDensity) :
                            x.Min(t => t._FractureEqDensity - t.InsideAnnulas._ECD);
            dataCol.ECDMargin.GetType().GetProperty(string.Format("_Value{0}", i)).SetValue(dataCol.ECDMargin, ecdMargin, null);
          }
        }
      }
    }

    public void Write() {
      var mwRange = drillingMap.InputMatrix.FirstOrDefault(t => t.Parameter == VPType.MudWeight);
      var data = drillingMap.DataVsHoleDepth.LastOrDefault();
      (sP.Operations.FirstOrDefault() as OptTripping)._BitPosition = data._MD;
      if (mwRange == null)
        return;

      var outputData = writeTo.Invoke(data);
      for (int i = 1; i <= 4; i++)
      {
        var mw = (double?)mwRange.GetType().GetProperty(string.Format("_Value{0}", i)).GetValue(mwRange, null);
        if (mw.HasValue) 
        {
            sP.InitialFluids.FirstOrDefault().Fluid._MudWeight = mw.Value;
            if (drillingMap._MaximumVelocity > 0)
              outputData.GetType().GetProperty(string.Format("_Value{0}", i)).SetValue(outputData, CustomOptimization.GetMaximumAllowable(drillingMap._MaximumVelocity / 2, CheckSpeed, drillingMap._MaximumVelocity / 1000.0).Value, null);
            UpdateTrippingData(mw.Value);
        }
      }
    }

    /// <summary>
    /// Adapts TrippingOptimization.CheckSpeed to the ref-parameter callback shape, binding this
    /// handler's process and the interval's maximum velocity.
    /// </summary>
    public int CheckSpeed(ref double aSpeed, ref int aCode) {
      return TrippingOptimization.CheckSpeed(ref aSpeed, ref aCode, sP, drillingMap._MaximumVelocity);
    }
  }
}
