/*
 * Holds one viscometer point: rotor speed, dial reading and viscosity, each persisted raw. The
 * shear rate is not stored; CustomMethod.GetShearRate derives it from RPM on every read. Reading
 * and Viscosity have only getters, so they are filled through their underscore properties.
 */
using EFCore;
using CalcLibrary.Hydraulic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using SimulatorModel.Properties;
using System;

namespace SimulatorModel {

  /// <summary>
  /// Контейнер результатов FANN35
  /// </summary>
  public class RPMData : CustomEFObject {

    [Browsable(false)]
    public Double _RPM { get; set; }
    [NotMapped]
    [DisplayNameRes(name: nameof(RPM), resourceType: typeof(Resources))]
    public Double RPM {
      get { return this._RPM; }
      set { SetValue(RPM, value, v => this._RPM = v); }
    }

    [Browsable(false)]
    public Double _ShearRate {
      get {
        // Derived afresh from RPM on each read, so changing RPM changes ShearRate with nothing
        // else to update.
        return CustomMethod.GetShearRate(RPM);
      }
    }
    [DisplayNameRes(name: nameof(ShearRate), resourceType: typeof(Resources))]
    public Double ShearRate {
      get { return _ShearRate; }
    }

    [Browsable(false)]
    public Double _Reading { get; set; }
    [DisplayNameRes(name: nameof(Resources.CalcReading), resourceType: typeof(Resources))]
    public Double Reading {
      get { return _Reading; }
    }

    [Browsable(false)]
    public Double _Viscosity { get; set; }
    [DisplayNameRes(name: nameof(Viscosity), resourceType: typeof(Resources))]
    public Double Viscosity {
      get { return this.GetMeasured(this._Viscosity, 22000); }
    }

  }

}
