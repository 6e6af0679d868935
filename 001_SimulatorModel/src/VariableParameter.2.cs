/*
 * One row of an interval's input matrix: a parameter kind with up to four optional values. The
 * values are kept raw in _Value1 to _Value4 and shown through wrappers that convert them by the
 * parameter's domain. The constructor links the row to its IntervalDrillingMap through
 * EFOwnership, whose child list is the owner's _InputMatrix. The value getters and setters, Min,
 * Max and GetValues all go through domainId, and parameters without a domain skip conversion.
 * TrippingHandler.Write reads the raw slots by reflection, using their names.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using CalcLibrary;
using EFCore;

namespace SimulatorModel {
  /// <summary>
  /// Записи входной матрицы, все поля описываются свойствами
  /// </summary>
  public class VariableParameter : CustomEFObject, System.ComponentModel.DataAnnotations.IValidatableObject, IPositional {
    /// <summary>
    /// Конструктор создает объект принадлежности и проставляет выражения доступа к свойствам владельца
    /// </summary>
    public VariableParameter() {
      // The ownership object must exist before OwnerId or Owner is used, since both delegate to
      // _Owner.
      _Owner = new EFOwnership<IntervalDrillingMap, VariableParameter>(this, ownerProperty, childsListProperty);
    }

    protected static Expression<Func<VariableParameter, IntervalDrillingMap>> ownerProperty = p => p.Owner;
    static Func<IntervalDrillingMap, IList<VariableParameter>> childsListProperty = p => p._InputMatrix;

    /// <summary>
    /// Домен параметра согласно представленному списку
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    [System.ComponentModel.Browsable(false)]
    public long domainId {
      // These ids match the ones BaseResult uses for the same quantities. Any other parameter,
      // including RPM, returns -1, which every wrapper treats as no conversion.
      get {
        switch (_Parameter) {
          case VPType.FlowRate: return 17000;
          case VPType.MudWeight: return 12000;
          case VPType.ROP: return 16000;
          default: return -1;
        }
      }
    }

    #region IEFOwner Members
    /// <summary>
    /// Объект учета принадлежности
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    public EFOwnership<IntervalDrillingMap, VariableParameter> _Owner { get; set; }

    /// <summary>
    /// ID владельца
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public Nullable<long> OwnerId {
      get { return _Owner.OwnerId; }
      set { _Owner.OwnerId = value; }
    }

    /// <summary>
    /// Владелец объекта
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public IntervalDrillingMap Owner {
      get { return _Owner.Owner; }
      set { _Owner.Owner = value; }
    }
    #endregion

    [System.ComponentModel.Browsable(false)]
    public VPType _Parameter { get; set; }
    /// <summary>
    /// Параметр
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    [DisplayNameRes(typeof(Properties.Resources), "Parameter")]
    public VPType Parameter { get { return _Parameter; } }

    /// <summary>
    /// This is the raw stored value, and TrippingHandler reads it by reflection under this exact
    /// name.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public Nullable<double> _Value1 { get; set; }
    /// <summary>
    /// Значение 1
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    [DisplayNameRes(typeof(Properties.Resources), "Value1")]
    public Nullable<double> Value1 {
      get { return domainId > 0 ? GetMeasured(_Value1, domainId) : _Value1; }
      // A present value with a known domain goes through SetMeasured, which is passed the current
      // raw value or, when the slot is empty, the new value minus one. A null value, or any value
      // when the domain is -1, is stored unconverted by SetValue, so assigning null clears the
      // slot.
      set { 
        if (value.HasValue && domainId > 0)
          SetMeasured(_Value1.HasValue ? _Value1.Value : value.Value - 1, value.Value, v => _Value1 = v, domainId);
        else
          SetValue(Value1, value, v => _Value1 = v);
      }
    }

    [System.ComponentModel.Browsable(false)]
    public Nullable<double> _Value2 { get; set; }
    /// <summary>
    /// Значение 2
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    [DisplayNameRes(typeof(Properties.Resources), "Value2")]
    public Nullable<double> Value2 {
      get { return domainId > 0 ? GetMeasured(_Value2, domainId) : _Value2; }
      set { 
        if (value.HasValue && domainId > 0)
          SetMeasured(_Value2.HasValue ? _Value2.Value : value.Value - 1, value.Value, v => _Value2 = v, domainId);
        else
          SetValue(Value2, value, v => _Value2 = v);
      }
    }

    [System.ComponentModel.Browsable(false)]
    public Nullable<double> _Value3 { get; set; }
    /// <summary>
    /// Значение 3
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    [DisplayNameRes(typeof(Properties.Resources), "Value3")]
    public Nullable<double> Value3 {
      get { return domainId > 0 ? GetMeasured(_Value3, domainId) : _Value3; }
      set { 
        if (value.HasValue && domainId > 0)
          SetMeasured(_Value3.HasValue ? _Value3.Value : value.Value - 1, value.Value, v => _Value3 = v, domainId);
        else
          SetValue(Value3, value, v => _Value3 = v);
      }
    }

    [System.ComponentModel.Browsable(false)]
    public Nullable<double> _Value4 { get; set; }
    /// <summary>
    /// Значение 4
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    [DisplayNameRes(typeof(Properties.Resources), "Value4")]
    public Nullable<double> Value4 {
      get { return domainId > 0 ? GetMeasured(_Value4, domainId) : _Value4; }
      set {
        if (value.HasValue && domainId > 0)
          SetMeasured(_Value4.HasValue ? _Value4.Value : value.Value - 1, value.Value, v => _Value4 = v, domainId);
        else
          SetValue(Value4, value, v => _Value4 = v);
      }
    }

    [System.ComponentModel.Browsable(false)]
    public int _Position { get; set; }
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    public int Position {
      get { return _Position; }
      set { 
        // The setter does not write _Position itself; ChangePosition on the owner's matrix does
        // the reordering, so Owner must be set first.
        Owner.InputMatrix.ChangePosition(this, value);
      }
    }
    public string DisplayName {
      // Combines the parameter's enum name with the unit symbol that the context currently uses
      // for this domain.
      get { return EnumDescriptionConverter.GetName(Parameter) + ", " + Domain.GetCurrentOUMSymbol(Context, domainId); }
    }
    #region IValidatableObject Members

    /// <summary>
    /// Always returns an empty list, so this row never reports validation errors.
    /// </summary>
    public IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> Validate(System.ComponentModel.DataAnnotations.ValidationContext validationContext) {
      // вернуть результаты проверки
      return new List<System.ComponentModel.DataAnnotations.ValidationResult>();
    }

    #endregion

    #region ISliceValues Members

    /// <summary>
    /// Returns converted values with empty slots dropped, so positions shift: slots holding null,
    /// 5, null, 7 give a two-element array.
    /// </summary>
    public double[] GetValues() {
      return new double?[] { Value1, Value2, Value3, Value4 }.Where(t => t.HasValue).Select(t => t.Value).ToArray();
    }

    public double? GetValue(int index) {
      // The index is 1-based over the raw, unconverted slots; an index of 0 or above 4 throws
      // IndexOutOfRangeException.
      return new double?[] { _Value1, _Value2, _Value3, _Value4 }[index - 1];
    }
    [System.ComponentModel.Browsable(false)]
    public Nullable<double> _Min {
      get {
        // Gives the raw minimum of the present slots, so 3, null, 1, 2 gives 1; if all slots are
        // empty, the result is null.
        var values = new double?[] { _Value1, _Value2, _Value3, _Value4 }.Where(t => t.HasValue).Select(t => t.Value);
        return values.Count() > 0 ? new Nullable<double>(values.Min()) : new Nullable<double>();
      }
    }
    public Nullable<double> Min
    {
      get
      {
        // Converts the raw minimum by domain, in the same way as the Value getters.
        return domainId > 0 ? GetMeasured(_Min, domainId) : _Min;
      }
    }
    [System.ComponentModel.Browsable(false)]
    public Nullable<double> _Max {
      get {
        // Works the same as _Min but takes the largest present raw value.
        var values = new double?[] { _Value1, _Value2, _Value3, _Value4 }.Where(t => t.HasValue).Select(t => t.Value);
        return values.Count() > 0 ? new Nullable<double>(values.Max()) : new Nullable<double>();
      }
    }
    public Nullable<double> Max
    {
      get
      {
        return domainId > 0 ? GetMeasured(_Max, domainId) : _Max;
      }
    }
    #endregion
  }
}
