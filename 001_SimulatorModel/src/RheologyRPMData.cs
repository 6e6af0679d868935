/*
 * Ties a rheogram point to its owning rheology model through an EFOwnership built in the
 * constructor, and both OwnerId and Owner delegate to it. The ownership receives the static
 * expression that names Owner and a selector for the owner's _CalcReadings collection, which is
 * where the point sits on the model's side.
 */
using CalcLibrary.Hydraulic;
using System.Linq.Expressions;
using EFCore;
using System.ComponentModel;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SimulatorModel {

  /// <summary>
  /// Точка реологической кривой
  /// </summary>
  public class RheologyRPMData : RPMData {

    #region Связи

    /// <summary>
    ///владелец точки реограмма
    /// </summary>
    static Expression<Func<RheologyRPMData, CustomRheologyModel>> ownerProperty 
      = t => t.Owner;

    /// <summary>
    /// Владелец
    /// </summary>
    [NotMapped]
    public EFOwnership<CustomRheologyModel, RheologyRPMData> _Owner { get; private set; }

    /// <summary>
    /// Id Владельца 
    /// </summary>
    [Browsable(false)]
    public Int64? OwnerId {
      get { return this._Owner.OwnerId; }
      set { this._Owner.OwnerId = value; }
    }

    /// <summary>
    /// Владелец
    /// </summary>
    public CustomRheologyModel Owner {
      get { return this._Owner.Owner; }
      set { this._Owner.Owner = value; }
    }

    /// <summary>
    /// создать
    /// </summary>
    public RheologyRPMData() {
      // This must run before any property access, including EF setting OwnerId on load, because
      // OwnerId and Owner dereference _Owner.
      this._Owner 
        = new EFOwnership<CustomRheologyModel, RheologyRPMData>(this, ownerProperty, t=>t._CalcReadings);
    }
    #endregion

  }

}
