using CalcLibrary.Hydraulic;

namespace SimulatorModel {

  /// <summary>
  /// Реологическая модель Гершеля-Бакли Взвешенная по сдвиговым скоростям
  /// </summary>
  public class HBWARheologyModel : HBRheologyModel {

    public HBWARheologyModel(IRPMData aDataSource) : base(aDataSource) { }

    public HBWARheologyModel() { }

    /// <summary>
    /// Получить метод расчета реологии
    /// </summary>
    public override CustomMethod GetMethod() {
      // N, K and TauY from the base class are taken from this weighted fit.
      return new HBWeightedAvg();
    }
  }

}
