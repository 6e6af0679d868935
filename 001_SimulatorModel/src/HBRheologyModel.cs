/*
 * Adds a yield stress to the power-law model by returning the Herschel-Bulkley method from
 * GetMethod. _TauY calls the virtual GetMethod, so a subclass that returns another method also
 * changes where t0 comes from.
 */
using CalcLibrary.Hydraulic;
using System;
using System.ComponentModel;
using SimulatorModel.Properties;

namespace SimulatorModel {

  /// <summary>
  /// Реологическая модель Гершеля-Бакли
  /// </summary>
  public class HBRheologyModel : PowerLawRheologyModel {

    public HBRheologyModel(IRPMData aDataSource) : base(aDataSource) { }

    public HBRheologyModel() { }

    public override CustomMethod GetMethod() {
      return new HershelBulkley();
    }

    /// <summary>
    /// Предельное напряжение сдвига
    /// </summary>
    [Browsable(false)]
    public Double _TauY {
      get {
        // The factors are recomputed on every read. If the method's factors don't implement
        // INKt0Factors, the cast gives null and the getter returns 0.
        object f = GetMethod().GetRHFactors(this.DataSource) as INKt0Factors;
        if (f is INKt0Factors) return (f as INKt0Factors).t0; else return 0;
      }
    }
    [DisplayNameRes(name: nameof(TauY), resourceType: typeof(Resources))]
    [DescriptionRes(name: nameof(Resources.YieldStress), resourceType: typeof(Resources))]
    public Double TauY { get { return this.GetMeasured(this._TauY, 23000); } }
  }

}
