/*
 * Models a circulation step: mud is pumped at a set flow rate for a fixed time. Its duration is
 * the stored circulation time. Write puts the flow rate, RPM and back pressure into the drilling
 * parameters, with a rate of penetration of zero. AddMudData adds the volume pumped so far to the
 * last pumped mud. Measured values are kept in underscore properties and converted for display
 * through GetMeasured and SetMeasured.
 */
using EFCore;
using EFCore.ValidationExt;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace SimulatorModel
{
  [Table("DO_Circulation")]
  [DisplayNameRes(typeof(Properties.Resources), nameof(Circulation))]
  public class Circulation : DrillingOperation
  {
    [Browsable(false)]
    public double _RPM { get; set; }

    [NotMapped]
    [DisplayNameRes(typeof(Properties.Resources), nameof(RPM))]
    public double RPM
    {
      get { return _RPM; }
      set { SetValue(RPM, value, v => _RPM = v); }
    }

    [Browsable(false)]
    public double _BackPressure { get; set; }

    [NotMapped]
    [DisplayNameRes(typeof(Properties.Resources), nameof(BackPressure))]
    public double BackPressure
    {
      get { return GetMeasured(() => _BackPressure, SystemUnit.Pressure); }
      set { SetMeasured(BackPressure, value, v => _BackPressure = v, SystemUnit.Pressure); }
    }

    /// <summary>
    /// Stored as a tick count. CirculationTime converts it to and from a TimeSpan with
    /// TimeSpan.FromTicks and Ticks.
    /// </summary>
    [Browsable(false)]
    public long _CirculationTime { get; set; }

    [NotMapped]
    [DisplayNameRes(typeof(Properties.Resources), nameof(CirculationTime))]
    public TimeSpan CirculationTime
    {
      get { return TimeSpan.FromTicks(_CirculationTime); }
      set { SetValue(CirculationTime, value, v => _CirculationTime = v.Ticks); }
    }

    /// <summary>
    /// A parent Drilling walks its sub-operations by this duration, so the circulation time is the
    /// span this step occupies on the timeline.
    /// </summary>
    public override TimeSpan _OperationDuration
    {
      get { return CirculationTime; }
    }

    [Browsable(false)]
    public double _FlowRate { get; set; }

    [DisplayNameRes(typeof(Properties.Resources), nameof(FlowRate))]
    [NotMapped]
    [GreaterThan(0.0)]
    public double FlowRate
    {
      get { return GetMeasured(() => _FlowRate, SystemUnit.FlowRate); }
      set { SetMeasured(FlowRate, value, v => _FlowRate = v, SystemUnit.FlowRate); }
    }



    public override string Description
    {
      get { return String.Format(Properties.Resources.FlowRateCirculationTime_F3, EFCore.Domain.GetCurrentOUMSymbol(Context, SystemUnit.FlowRate), FlowRate, CirculationTime); }
    }

    internal override void Write(DrillingParameters aDrillingParameters)
    {
      // Copies the stored underscore values, not the unit-converted display values.
      aDrillingParameters._FlowRate = _FlowRate;
      aDrillingParameters._RPM = RPM;
      aDrillingParameters._ROP = 0;
      aDrillingParameters._BackPressure = _BackPressure;
    }

    public override void AddMudData(TimeSpan aAtTime, SimulationProcess aSP)
    {
      // Clamps the time to this step's length, so asking past the end adds the full volume. For
      // example, with a 10 minute duration and _FlowRate 2, a request at 15 minutes adds 2 × 10 =
      // 20.
      if (aAtTime >= _OperationDuration)
        aAtTime = _OperationDuration;
      // With no pumped mud in the list, no volume is recorded.
      if (aSP.PumpedMuds.Any())
        aSP.PumpedMuds.LastOrDefault()._Volume += _FlowRate * aAtTime.TotalMinutes;
    }
    public override void HandleError(SimulationProcess aProcess)
    {
      base.HandleError(aProcess);
      SimulationError.HandleError(aProcess, new CirculationWithoutDrillString(aProcess), true);
    }
    public override string OperationName
    {
      get { return Properties.Resources.Circulation; }
    }

  }
}
