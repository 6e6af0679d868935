/*
 * Stores a named connection type as an entity. The persisted _Name column carries a 450-character
 * limit and a unique index, and the unmapped Name property exposes it for display.
 */
using System;
using EFCore;
using System.Linq.Expressions;
using System.Data.Entity;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using SimulatorModel.Properties;

namespace SimulatorModel {
  /// <summary>
  /// Справочник типов соединений
  /// </summary>
  [DisplayNameRes(name: nameof(Resources.ConnectionType), resourceType: typeof(Resources))]
  public class ConnectionType : CustomEFObject {

    #region Имя

    [MaxLength(450)]
    [Index("IX_Project_Name", 1, IsUnique = true)]
    [Browsable(false)]
    public String _Name { get; set; }
    [NotMapped]
    [DisplayNameRes(name: nameof(Name), resourceType: typeof(Resources))]
    public String Name {
      get { return _Name; }
      // Writes go through the base SetValue, which gets the old value and a delegate that stores
      // into _Name; assigning _Name directly bypasses SetValue.
      set { SetValue(_Name, value, v => this._Name = v); }
    }

    #endregion

  }

}
