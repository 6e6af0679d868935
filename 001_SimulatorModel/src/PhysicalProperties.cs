/*
 * Holds density, thermal conductivity and specific heat capacity as a complex type, so its columns
 * are stored in the owning entity's table rather than in a table of its own. Each value is
 * persisted raw in an underscore property. An unmapped property reads it through GetMeasured and
 * writes it through SetMeasured, and the GreaterThan attribute requires each exposed value to be
 * above zero. PipeType creates one of these as its default physical properties.
 */
using System;
using EFCore;
using EFCore.ValidationExt;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using CalcLibrary;
using SimulatorModel.Properties;

namespace SimulatorModel {

  /// <summary>
  /// Физические свойства типа тручы
  /// </summary>
  [ComplexType]
  [DisplayNameRes(name: nameof(Resources.PhysicalProperties), resourceType:typeof(Resources))]
  public class PhysicalProperties : CustomEFObject {

    /// <summary>
    /// Плотность
    /// </summary>
    [Browsable(false)]
    public Double _Density { get; set; }
    [NotMapped]
    [DisplayNameRes(name: nameof(Density), resourceType: typeof(Resources))]
    [GreaterThan(0.0)]
    public double Density {
      get { return this.GetMeasured(_Density, 12000); }
      // SetMeasured gets the current Density and the new value. It writes _Density only through
      // the delegate.
      set { SetMeasured(this.Density, value, v => this._Density = v, SimulatorContext.DomainIds.Density); }
    }

    /// <summary>
    /// Коэффициент теплопроводности
    /// </summary>
    [Browsable(false)]
    public Double _ThermalConductivity { get; set; }
    [NotMapped]
    [DisplayNameRes(name: nameof(ThermalConductivity), resourceType: typeof(Resources))]
    [GreaterThan(0.0)]
    public double ThermalConductivity {
      // This getter passes a lambda rather than the value, so GetMeasured reads
      // _ThermalConductivity itself when it needs it.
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
    [GreaterThan(0.0)]
    public double SpecificHeatCapacity {
      get { return GetMeasured(() => this._SpecificHeatCapacity, SimulatorContext.DomainIds.SpecificHeatCapacity); }
      set { SetMeasured(SpecificHeatCapacity, value, v => this._SpecificHeatCapacity = v, SimulatorContext.DomainIds.SpecificHeatCapacity); }
    }

  

  }

}
