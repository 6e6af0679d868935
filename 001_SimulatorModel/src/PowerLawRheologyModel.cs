/*
 * Supplies the power-law calculation method and exposes its flow behaviour index n and consistency
 * index k. Both are computed on demand from DataSource by the method that GetMethod returns.
 * GetMethod is virtual, so the Herschel-Bulkley subclasses change which method produces n and k.
 */
using CalcLibrary.Hydraulic;
using System;
using System.ComponentModel;
using SimulatorModel.Properties;

namespace SimulatorModel {

  /// <summary>
  /// Реологическая модель Степенного закона
  /// </summary>
  public class PowerLawRheologyModel : CustomRheologyModel {

    public PowerLawRheologyModel(IRPMData aDataSource) : base(aDataSource) { }

    public PowerLawRheologyModel() { }

    public override CustomMethod GetMethod() {
      return new PowerLaw();
    }

    /// <summary>
    /// Фактор n (поведения жидкости)
    /// </summary>
    [Browsable(false)]
    public Double _N {
      get {
        // Each read recomputes the factors. If they don't implement INKFactors, n reads as 0.
        object f = GetMethod().GetRHFactors(this.DataSource) as INKFactors;
        if (f is INKFactors) return (f as INKFactors).n; else return 0;
      }
    }
    [DisplayNameRes(name: nameof(N), resourceType: typeof(Resources))]
    [DescriptionRes(name: nameof(Resources.FluidBehaviorIndex), resourceType: typeof(Resources))]
    public Double N { get { return Math.Round(this._N, 5);} }

    /// <summary>
    /// Фактор k (консистенции жидкости)
    /// </summary>
    [Browsable(false)]
    public Double _K {
      get {
        object f = GetMethod().GetRHFactors(this.DataSource) as INKFactors;
        if (f is INKFactors) return (f as INKFactors).k; else return 0;
      }
    }
    [DisplayNameRes(name: nameof(K), resourceType: typeof(Resources))]
    [DescriptionRes(name: nameof(Resources.ConsistencyIndex), resourceType: typeof(Resources))]
    public Double K { get { return this.GetMeasured(this._K, 32000); } }
  

  }

}
