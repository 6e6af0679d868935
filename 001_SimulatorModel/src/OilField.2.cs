/*
 * Represents an oil field entity with a unique, length-limited name and a free-text comment. Each
 * value is persisted in an underscore property and exposed through an unmapped property whose
 * setter calls SetValue.
 */
using System;
using System.Linq.Expressions;
using System.Linq;
using System.Data.Entity;
using System.ComponentModel;
using EFCore;
using CalcLibrary;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace SimulatorModel {
  /// <summary>
  /// Нефтяное месторождение
  /// </summary>
  [DisplayNameRes(name: nameof(Properties.Resources.OilField), resourceType: typeof(Properties.Resources))]
  public class OilField : CustomEFObject {

    /// <summary>
    /// Имя
    /// </summary>
    [Browsable(false)]
    [MaxLength(450)]//!!! params from annotation mapping to Database
    [Index("IX_OilField_Name", 1, IsUnique = true)]
    public String _Name { get; set; }
    /// <summary>
    /// Name is not mapped, so only _Name reaches the database. The unique index IX_OilField_Name on
    /// _Name makes the database reject a second field with the same name.
    /// </summary>
    [NotMapped]
    [DisplayNameRes(name: nameof(Name), resourceType: typeof(Properties.Resources))]
    public String Name {
      get { return _Name; }
      set { SetValue(_Name, value, v => this._Name = v); }
    }
    /// <summary>
    /// Комментарий
    /// </summary>
    [Browsable(false)]
    public String _Comment { get; set; }
    [NotMapped]
    [DisplayNameRes(name: nameof(Comment), resourceType: typeof (Properties.Resources))]
    public String Comment {
      get { return _Comment; }
      // Comment has no length limit and no index, unlike the name.
      set { SetValue(_Comment, value, v => this._Comment = v);}
    }
  
  }

}
