using EFCore;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;

namespace SimulatorModel {
  /// <summary>
  /// Результат расчета, основанного на параметрах текущего интервала
  /// </summary>
  public abstract class BaseResult : CustomEFObject {

    #region IEFOwner Members

    /// <summary>
    /// ID владельца
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    abstract public Nullable<long> OwnerId { get; set; }

    /// <summary>
    /// Владелец объекта
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    abstract public IntervalDrillingMap Owner { get; set; }

    #endregion

    /// <summary>
    /// Глубина ствола
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public double _HoleDepth { get; set; }
    /// <summary>
    /// Глубина ствола
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    [DisplayNameRes(typeof(Properties.Resources), "HoleDepth")]
    public double HoleDepth {
      // Each display getter converts the stored value through its unit domain: 1000 for depth,
      // 12000 for density, 16000 for ROP, 17000 for flow rate.
      get { return GetMeasured(() => _HoleDepth, 1000); }
    }

    /// <summary>
    /// Удельный вес промывочной жидкости
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public double _MudWeight { get; set; }
    /// <summary>
    /// Удельный вес промывочной жидкости
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    [DisplayNameRes(typeof(Properties.Resources), "MudWeight")]
    public double MudWeight {
      get { return GetMeasured(() => _MudWeight, 12000); }
    }

    /// <summary>
    /// Скорость проходки
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public double _ROP { get; set; }
    /// <summary>
    /// Скорость проходки
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    [DisplayNameRes(typeof(Properties.Resources), "ROP")]
    public double ROP {
      get { return GetMeasured(() => _ROP, 16000); }
    }

    /// <summary>
    /// Расход промывочной жидкости
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public double _FlowRate { get; set; }
    /// <summary>
    /// Расход промывочной жидкости
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    [DisplayNameRes(typeof(Properties.Resources), "FlowRate")]
    public double FlowRate {
      get { return GetMeasured(() => _FlowRate, 17000); }
    }

    /// <summary>
    /// Частота вращения ротора
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public double _RPM { get; set; }
    /// <summary>
    /// Частота вращения ротора
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    [DisplayNameRes(typeof(Properties.Resources), "RPM")]
    public double RPM {
      // RPM has no unit domain and is returned as stored.
      get { return _RPM; }
    }

    /// <summary>
    /// Reads the first fluid and the current drilling operation; it throws if the current activity
    /// is not OptDrilling.
    /// </summary>
    internal virtual void ReadData(SimulatorModel.SimulationProcess dataSource) {
      _MudWeight = dataSource.InitialFluids.FirstOrDefault().Fluid._MudWeight;
      var operation = dataSource.CurrentActivity as OptDrilling;
      _HoleDepth = operation._Depth;
      _ROP = operation._ROP;
      _FlowRate = operation._FlowRate;
      _RPM = operation._RPM;
    }

    /// <summary>
    /// source true gives stored values and false gives display values; RPM is the same both ways,
    /// and other parameters give 0.
    /// </summary>
    public double GetValue(VPType parameter, bool source) {
      switch (parameter) {
        case VPType.FlowRate: return source ? _FlowRate : FlowRate;
        case VPType.MudWeight: return source ? _MudWeight : MudWeight;
        case VPType.ROP: return source ? _ROP : ROP;
        case VPType.RPM: return RPM;
        default: return 0;
      }
    }
  }


  /// <summary>
  /// Записи в таблице расчетных результатов (по интервалам), все поля описываются свойствами
  /// </summary>
  public class CustomResult : BaseResult {
    /// <summary>
    /// Конструктор создает объект принадлежности и проставляет выражения доступа к свойствам владельца
    /// </summary>
    public CustomResult() {
      // Links this result to its owning map and to the map's _Results list.
      _Owner = new EFOwnership<IntervalDrillingMap, CustomResult>(this, ownerProperty, childsListProperty);
    }

    protected static Expression<Func<CustomResult, IntervalDrillingMap>> ownerProperty = p => p.Owner;
    static Func<IntervalDrillingMap, IList<CustomResult>> childsListProperty = p => p._Results;


    #region IEFOwner Members

    /// <summary>
    /// Объект учета принадлежности
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    public EFOwnership<IntervalDrillingMap, CustomResult> _Owner { get; set; }

    /// <summary>
    /// ID владельца
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override Nullable<long> OwnerId {
      get { return _Owner.OwnerId; }
      set { _Owner.OwnerId = value; }
    }

    /// <summary>
    /// Владелец объекта
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override IntervalDrillingMap Owner {
      get { return _Owner.Owner; }
      set { _Owner.Owner = value; }
    }

    #endregion

  }


  /// <summary>
  /// Успешный расчет
  /// </summary>
  public class SuccessfulCalc : CustomResult {

    /// <summary>
    /// ECD на забое
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public double _ECDatBottom { get; set; }
    /// <summary>
    /// ECD на забое
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    [DisplayNameRes(typeof(Properties.Resources), "ECDatBottom")]
    public double ECDatBottom {
      get { return GetMeasured(() => _ECDatBottom, 12000); }
    }

    /// <summary>
    /// Давление на входе в стояк
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public double _SPP { get; set; }
    /// <summary>
    /// Давление на входе в стояк
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    [DisplayNameRes(typeof(Properties.Resources), "StandpipePressure")]
    public double SPP {
      get { return GetMeasured(() => _SPP, 9000); }
    }

    /// <summary>
    /// Концентрация выбуренной породы в затрубьи
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public double _CuttingsConcentration { get; set; }
    /// <summary>
    /// Концентрация выбуренной породы в затрубьи
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    [DisplayNameRes(typeof(Properties.Resources), "CuttingsConcentration")]
    public double CuttingsConcentration {
      get { return GetMeasured(() => _CuttingsConcentration, 24000); }
    }

    /// <summary>
    /// Высота осадка породы
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public double _CuttingsBedHeight { get; set; }
    /// <summary>
    /// Высота осадка породы
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    [DisplayNameRes(typeof(Properties.Resources), "CuttingsBedHeight")]
    public double CuttingsBedHeight {
      get { return GetMeasured(() => _CuttingsBedHeight, 7000); }
    }

    internal override void ReadData(SimulatorModel.SimulationProcess dataSource) {
      base.ReadData(dataSource);
      _ECDatBottom = dataSource.DensitiesAtBottom._ECD.GetValueOrDefault();
      _SPP = dataSource.HydraulicsSummary._StandPipePressure;
      // With no depth data, bed height and cuttings concentration keep their previous values.
      if (dataSource.DataByDepth.Count > 0) {
        _CuttingsBedHeight = dataSource.DataByDepth.Max(t => t._TotalBedHeight);
        _CuttingsConcentration = dataSource.DataByDepth.Max(t => t.InsideAnnulas._CuttingsVolume);
      }
    }

    /// <summary>
    /// Диапазон ECD
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    public Range ECDRange {
      get {
        // Looks up the row whose depth exactly matches this result's depth; if there is none, or
        // no owner, the getter returns null.
        var data = Owner?.DataVsHoleDepth?.FirstOrDefault(t => t._MD == _HoleDepth);
        if (data != null) {
          return new Range() { _Min = data._OWMin, _Max = data._OWMax, domainId = 12000 };
        }
        return null;
      }
    }

    /// <summary>
    /// Диапазон эквивалентных плотностей порового давления и гидроразрыва
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    public Range PoreFractureEqDensity {
      get {
        var data = Owner?.DataVsHoleDepth?.FirstOrDefault(t => t._MD == _HoleDepth);
        if (data != null) {
          return new Range() { _Min = data._PoreEqDensity, _Max = data._FractureEqDensity, domainId = 12000 };
        }
        return null;
      }
    }
  }


  /// <summary>
  /// Ошибка расчета
  /// </summary>
  public class FailedCalc : CustomResult {

    /// <summary>
    /// Сообщение об ошибке
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public string _Message { get; set; }
    /// <summary>
    /// Сообщение об ошибке
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    public string Message {
      get { return _Message; }
      set { SetValue(Message, value, v => _Message = v); }
    }

    internal override void ReadData(SimulatorModel.SimulationProcess dataSource) {
      base.ReadData(dataSource);
      // Takes the last critical error; if the process has none, error is null and this line
      // throws.
      var error = dataSource.Errors.LastOrDefault(t => t.ErrorType == SEType.Critical);
      _Message = error._Description;
    }
  }

}
