using System;
using EFCore;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using SimulatorModel.Properties;

namespace SimulatorModel {

  /// <summary>
  /// Тип трубы
  /// </summary>
  [DisplayNameRes(name: nameof(Properties.Resources.TypesOfDrillingTools), resourceType: typeof(Properties.Resources))]
  public class PipeType : CustomEFObject, ISystem {

    #region ID Constants

    /// <summary>
    /// Обсадная колонна
    /// </summary>
    public const int CasingId = 1000;

    /// <summary>
    /// УБТ
    /// </summary>
    public const int DrillCollarId = 2000;

    /// <summary>
    /// Бурильная колонна
    /// </summary>
    public const int DrillPipeId = 3000;

    /// <summary>
    /// ТБСУ
    /// </summary>
    public const int HWDPId = 4000;

    /// <summary>
    /// РТК
    /// </summary>
    public const int MudMotorId = 5000;

    /// <summary>
    /// АКЗ
    /// </summary>
    public const int MWDId = 6000;

    /// <summary>
    /// Морской стояк
    /// </summary>
    public const int RiserId = 7000;

    /// <summary>
    /// НКТ
    /// </summary>
    public const int TubingId = 8000;

    /// <summary>
    /// Долото
    /// </summary>
    public const int BitId = 9000;

    /// <summary>
    /// Перекидная трубка
    /// </summary>
    public const int CrossoverId = 10000;

    /// <summary>
    /// Яс
    /// </summary>
    public const int JarId = 11000;
    
    /// <summary>
    /// Обратный клапан
    /// </summary>
    public const int FloatSubId = 12000;

    /// <summary>
    /// Гидравлический замок
    /// </summary>
    public const int CatcherSubId = 13000;

    /// <summary>
    /// Седло
    /// </summary>
    public const int ValveSubId = 14000;

    /// <summary>
    /// Немагнитная УБТ
    /// </summary>
    public const int NMDCId = 15000;

    /// <summary>
    /// Стабилизатор
    /// </summary>
    public const int StabilizerId = 16000;

    /// <summary>
    /// Фильтр
    /// </summary>
    public const int FilterSubId = 17000;

    /// <summary>
    /// Комплекс давления
    /// </summary>
    public const int DirectionalToolId = 18000;

    /// <summary>
    /// Перепускной клапан
    /// </summary>
    public const int CirculationSubId = 19000;

    /// <summary>
    /// Прочее
    /// </summary>
    public const int MiscellaneousId = 100000;

    #endregion

    /// <summary>
    /// The complex type is created once here and never replaced; later values are copied into it.
    /// </summary>
    public PipeType() {
      this.defaultProps = base.InitializeComplex<PhysicalProperties>(new PhysicalProperties());
    }

    #region ISystem

    /// <summary>
    /// SystemId
    /// </summary>
    [Browsable(false)]
    [Index("IX_DT_SystemId", 1, IsUnique = true)]
    public Int64 _SystemId { get; set; }
    #endregion

    /// <summary>
    /// Имя
    /// </summary>
    [Browsable(false)]
    [MaxLength(450)]
    [Index("IX_Project_Name", 1, IsUnique = true)]
    public String _Name { get; set; }
    /// <summary>
    /// PipeType and ConnectionType both name their index IX_Project_Name.
    /// </summary>
    [NotMapped]
    [DisplayNameRes(name: nameof(Name), resourceType: typeof(Resources))]
    public String Name {
      get { return _Name; }
      set { SetValue(_Name, value, v => this._Name = v); }
    }
    
    #region Default phisical properties

    private PhysicalProperties defaultProps;

    [DisplayNameRes(name: nameof(Resources.DefaultPhisicalProperties), resourceType: typeof(Resources))]
    public PhysicalProperties DefaultProps {
      get { return this.defaultProps; }
      // Copies into the existing instance so that the reference obtained from InitializeComplex
      // stays in place.
      private set { this.defaultProps.ReadFrom(value); }
    }

    #endregion

    /// <summary>
    /// Рабочий элемент
    /// </summary>
    [Browsable(false)]
    public bool _ClosesColumn { get; set; }

  }

}
