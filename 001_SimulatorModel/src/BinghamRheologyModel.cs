using CalcLibrary.Hydraulic;

namespace SimulatorModel {
  /// <summary>
  /// Реологическая модель Бингхама
  /// </summary>
  public class BinghamRheologyModel : CustomRheologyModel {

    /// <summary>
    /// The data source supplies the curve points the method fits.
    /// </summary>
    public BinghamRheologyModel(IRPMData aDataSource) : base(aDataSource) { }

    public BinghamRheologyModel() { }

    /// <summary>
    /// Получить метод расчета реологии
    /// </summary>
    public override CustomMethod GetMethod() {
      // A new method object is made on each call, so it carries no state between fits.
      return new BinghamMethod();
    }
  }

}
