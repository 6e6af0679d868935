/*
 * Models a pause for a pipe connection that lasts ConnectionTime. It is not mapped to a table, and
 * Drilling builds it between stands when a connection time is set. Its duration is the connection
 * time itself.
 */
using EFCore;
using EFCore.ValidationExt;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;

namespace SimulatorModel
{
  [NotMapped]
  [DisplayNameRes(typeof(Properties.Resources), nameof(Connection))]
  public class Connection : DrillingOperation
  {
    public TimeSpan _ConnectionTime { get; set; }
    [DisplayNameRes(typeof(Properties.Resources), nameof(ConnectionTime))]
    public TimeSpan ConnectionTime
    {
      get { return _ConnectionTime; }
      set { SetValue(ConnectionTime, value, v => _ConnectionTime = v); }
    }

    /// <summary>
    /// Returns the stored connection time as is, so a zero time gives a zero-length step on the
    /// parent's timeline.
    /// </summary>
    public override TimeSpan _OperationDuration
    {
      get { return _ConnectionTime; }
    }
    public override string Description
    {
      get { return String.Format(Properties.Resources.Connection_F1, ConnectionTime); }
    }

    public override string OperationName
    {
      get { return Properties.Resources.Connection; }
    }
  }
}
