using CalcLibrary.Hydraulic;

namespace SimulatorModel {

  /// <summary>
  /// Реологическая модель Американского нефтяного института
  /// </summary>
  public class APIRheologyModel : HBRheologyModel {


    public APIRheologyModel(IRPMData aDataSource) : base(aDataSource) { }

    public APIRheologyModel() { }

    /// <summary>
    /// Получить метод расчета реологии
    /// </summary>
    public override CustomMethod GetMethod() {
      // Inherits N, K and TauY, all computed through this method.
      return new API();
    }
  }

}
