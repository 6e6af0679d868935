/*
 * Describes a rock with a unique name, thermal conductivity, specific heat capacity, a picture
 * stored as bytes and a specific gravity. Each value is persisted in an underscore property and
 * exposed through an unmapped property for display. The two thermal values read through
 * GetMeasured and write through SetMeasured, using SimulatorContext.DomainIds members for both
 * directions. Name, Picture and SpecificGravity are stored as given and written through SetValue.
 */
using System;
using EFCore;
using CalcLibrary;
using System.ComponentModel;
using SimulatorModel.Properties;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace SimulatorModel {
  
  /// <summary>
  /// Горная породв
  /// </summary>
  [DisplayNameRes(name: nameof(Properties.Resources.Rock), resourceType: typeof(Properties.Resources))]
  public class Rock : CustomEFObject {

    /// <summary>
    /// Имя
    /// </summary>
    [MaxLength(450)] //!!!Устанавливаетя для использования в Id в таблице БД, так как на него формируется уникальный индекс 
    [Index("IX_Rock_Name", 1, IsUnique = true)]
    [Browsable(false)]
    public String _Name { get; set; }
    [NotMapped]
    [DisplayNameRes(name: nameof(Name), resourceType: typeof(Resources))]
    public String Name {
      get { return _Name; }
      // The getter returns _Name unchanged, so passing Name as the old value gives SetValue the
      // stored field value.
      set { SetValue(Name, value, v => this._Name = v); }
    }

    /// <summary>
    /// Коэффициент теплопроводности
    /// </summary>
    [Browsable(false)]
    public Double _ThermalConductivity { get; set; }
    [NotMapped]
    [DisplayNameRes(name: nameof(ThermalConductivity), resourceType: typeof(Resources))]
    public double ThermalConductivity {
      // Unlike the PhysicalProperties values, these rock properties have no GreaterThan attribute,
      // so they carry no lower bound.
      get { return GetMeasured(() => this._ThermalConductivity, SimulatorContext.DomainIds.ThermalConductivity); }
      set { SetMeasured(ThermalConductivity, value, v => this._ThermalConductivity = v, SimulatorContext.DomainIds.ThermalConductivity); }
    }

    /// <summary>
    /// Удельная теплоемкость 
    /// </summary>
    [Browsable(false)]
    public Double _SpecificHeatCapacity { get; set; }
    [NotMapped]
    [DisplayNameRes(name: nameof(SpecificHeatCapacity), resourceType: typeof(Resources))]
    public double SpecificHeatCapacity {
      get { return GetMeasured(() => this._SpecificHeatCapacity, SimulatorContext.DomainIds.SpecificHeatCapacity); }
      set { SetMeasured(SpecificHeatCapacity, value, v => this._SpecificHeatCapacity = v, SimulatorContext.DomainIds.SpecificHeatCapacity); }
    }

    /// <summary>
    /// Символ (рисунок)
    /// </summary>
    [Browsable(false)]
    public byte[] _Picture { get; set; }
    [NotMapped]
    [DisplayNameRes(name: nameof(Resources.Symbol), resourceType: typeof(Resources))]
    public byte[] Picture {
      get { return _Picture; }
      set { SetValue(_Picture, value, v => this._Picture = v); }
    }

    /// <summary>
    /// Удельная плотность
    /// </summary>
    [Browsable(false)]
    public double _SpecificGravity { get; set; }
    [NotMapped]
    [DisplayNameRes(name: nameof(SpecificGravity), resourceType: typeof(Resources))]
    public double SpecificGravity {
      // SpecificGravity is stored and read without GetMeasured, so it stays a plain number with no
      // id attached, unlike the thermal values.
      get { return _SpecificGravity; }
      set { SetValue(SpecificGravity, value, v => this._SpecificGravity = v); }
    }

  }


}
