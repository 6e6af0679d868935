/*
 * Models a pipe with its diameters, length, type, manufacturer, steel grade and a list of data
 * sections. The constructor builds one EFLink per referenced entity from a static expression that
 * names its backing property. The Id and entity properties delegate to that link: context loads go
 * through OnContextLoad, and user edits go through SetValue into the link's Entity. GetProperties
 * exposes one synthetic DSProperty per data-section type, and its GetValue picks the matching
 * section from Specification. CasingPipe limits a casing string's choices to casing-type pipes
 * that are narrower than its hole.
 */
using EFCore;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using SimulatorModel.Properties;
using System.Data.Entity;
using EFCore.ValidationExt;

namespace SimulatorModel {

  /// <summary>
  /// Труба
  /// </summary>
  [DisplayNameRes(name: nameof(Properties.Resources.DrillingTools), resourceType: typeof(Properties.Resources))]
  public class Pipe : CustomEFObject, IValidatableObject {

    /// <summary>
    /// The links and the list must exist before any property is touched, because the Id and entity
    /// accessors dereference them. EF also sets mapped properties right after construction.
    /// </summary>
    public Pipe() {

      this.PipeTypeLink = new EFLink<Pipe, PipeType>(this, pipeTypeProperty);
      this.ManufacturerLink = new EFLink<Pipe, Company>(this, manufacturerProperty);
      this.SteelGradeLink = new EFLink<Pipe, SteelGrade>(this, steelGradeProperty);

      // The delegate gives EFList a way to set a DTDataSection's Owner, which is the section's
      // back-reference to its pipe.
      this._Specification = new EFList<Pipe, DTDataSection>(this, specificationProperty, (t,v)=> { t.Owner = v;});
    }

    #region OD

    [Browsable(false)]
    public double _OD { get; set; }
    /// <summary>
    /// Наружный диаметр
    /// </summary>
    [NotMapped]
    [GreaterThan(0.0)]
    [DisplayNameRes(name: nameof(OD), resourceType: typeof(Resources))]
    public double OD {
      // Both accessors use the fixed id 2000, and ID uses the same id, so OD and ID are read and
      // written the same way. Validate and AllowToMatch compare the raw _OD and _ID instead.
      get { return this.GetMeasured(() => this._OD, 2000);}
      set { this.SetMeasured(this.OD, value, v => this._OD = v, 2000); }
    }

    #endregion

    #region ID

    [Browsable(false)]
    public double _ID { get; set; }
    /// <summary>
    /// Внутренний диаметр
    /// </summary>
    [NotMapped]
    [GreaterThan(0.0)]
    [DisplayNameRes(name: nameof(ID), resourceType: typeof(Resources))]
    public double ID {
      get { return this.GetMeasured(() => this._ID, 2000); }
      set { this.SetMeasured(this.ID, value, v => this._ID = v, 2000); }
    }

    #endregion 
    
    #region PipeType
   
    /// <summary>
    /// Связь с типом
    /// </summary>
    [Browsable(false)]
    [NotMapped]
    public EFLink<Pipe, PipeType> PipeTypeLink { get; private set; }
    /// <summary>
    /// This static expression, shared by all instances, tells the link which property holds the
    /// entity, so it must name _PipeType.
    /// </summary>
    static Expression<Func<Pipe, PipeType>> pipeTypeProperty = (t) => t._PipeType;

    /// <summary>
    /// Id Типа
    /// </summary>
    [Column("PipeTypeId")]
    [Browsable(false)]
    public Int64? _PipeTypeId {
      get { return this.PipeTypeLink.Id; }
      set { this.PipeTypeLink.Id = value; }
    }

    /// <summary>
    /// Тип
    /// </summary>
    [Browsable(false)]
    [Column("PipeType")]
    public PipeType _PipeType {
      get { return this.PipeTypeLink.Entity; }
      // This mapped setter receives the entity loaded from the context, so it goes to
      // OnContextLoad and not to the edit path used by the PipeType setter.
      set { this.PipeTypeLink.OnContextLoad(value); }
    }

    [DisplayNameRes(name: nameof(PipeType), resourceType: typeof(Resources))]
    [NotMapped]
    public PipeType PipeType {
      get { return this._PipeType; }
      // User edits replace the link's Entity through SetValue. _PipeTypeId is read from the same
      // link.
      set { this.SetValue(this._PipeType, value, v => this.PipeTypeLink.Entity = value); }
    }

    #endregion 

    /// <summary>
    /// Сравнение
    /// </summary>
    public override bool AllowToMatch(CustomEFObject aApplicant, ImportContext aImportContext) {
      // A pipe matches only if the base check passes, the applicant's type equals the import's
      // matched counterpart of this type, and the raw diameters agree to two decimals. For
      // example, _OD 127.004 and 127.001 both round to 127.00 and match, while 127.006 rounds to
      // 127.01 and does not. The applicant is expected to be a Pipe.
      if (!base.AllowToMatch(aApplicant, aImportContext)) return false;
      // GetMatched gives the object that the import context paired with this pipe's type. The
      // applicant's type is compared with it using ==.
      PipeType myPipeType = aImportContext.GetMatched(this.PipeType) as PipeType;
      return ((aApplicant as Pipe).PipeType == myPipeType) &&
             (Math.Round((aApplicant as Pipe)._OD, 2) == Math.Round(this._OD, 2)) &&
             (Math.Round((aApplicant as Pipe)._ID, 2) == Math.Round(this._ID, 2));
    }


    public override String ToString() {
      // A pipe with no type shows ??? in place of the type name, and the text starts with a space,
      // e.g. " ??? - 127 x 108.6". OD and ID come from their getters, not from the raw fields.
      return String.Format(" {0} - {1} x {2}", _PipeType != null ? _PipeType.Name : "???", OD, ID);
    }

    public IEnumerable<ValidationResult> Validate(ValidationContext validationContext) {
      List<ValidationResult> result = new List<ValidationResult>();

      // Rejects any pipe whose raw outer diameter is not strictly larger than its inner one. For
      // example, _OD 100 with _ID 100 adds the ODGreaterThanID message. An empty list means the
      // pipe is valid.
      if (this._OD <= this._ID)
        result.Add(new ValidationResult(Resources.ODGreaterThanID));

      return result;
    }

    /// <summary>
    /// Описание
    /// </summary>
    [Browsable(false)]
    [MaxLength(450)]
    public string _Description { get; set; }
    /// <summary>
    /// Description has a 450-character limit but no index, unlike the name columns of the reference
    /// entities.
    /// </summary>
    [NotMapped]
    [DisplayNameRes(name: nameof(Description), resourceType: typeof(Resources))]
    public string Description {
      get { return _Description; }
      set { SetValue(Description, value, v => this._Description = v); }
    }


    [Browsable(false)]
    [NotMapped]
    public EFLink<Pipe, Company> ManufacturerLink { get; set; }
    /// <summary>
    /// Manufacturer follows the same link pattern as the pipe type: this expression names
    /// _Manufacturer, loads go through OnContextLoad, and edits go through SetValue into the link.
    /// </summary>
    static Expression<Func<Pipe, Company>> manufacturerProperty = (t) => t._Manufacturer;

    /// <summary>
    /// Id Фирмы производитель
    /// </summary>
    [Browsable(false)]
    public Int64? _ManufacturerId {
      get { return this.ManufacturerLink.Id; }
      set { this.ManufacturerLink.Id = value; }
    }

    /// <summary>
    /// Фирма производитель
    /// </summary>
    [Browsable(false)]
    public Company _Manufacturer {
      get { return this.ManufacturerLink.Entity; }
      set { this.ManufacturerLink.OnContextLoad(value); }
    }

    [NotMapped]
    [DisplayNameRes(name: nameof(Manufacturer), resourceType: typeof(Resources))]
    public Company Manufacturer {
      get { return this._Manufacturer; }
      set { this.SetValue(this._Manufacturer, value, v => ManufacturerLink.Entity = v); }
    }

    /// <summary>
    /// Акссесуары
    /// </summary>
    [Browsable(false)]
    [ImportReplace]
    public EFList<Pipe, DTDataSection> _Specification { get; private set; }
    static Expression<Func<Pipe, ICollection<DTDataSection>>> specificationProperty = (t) => t._Specification;

    [NotMapped]
    [DisplayNameRes(name: nameof(Specification), resourceType: typeof(Resources))]
    public EFList<Pipe, DTDataSection> Specification {
      get { 
        // LoadData runs on every read, so callers of Specification get the loaded sections. Code
        // that reads _Specification directly gets the list without this call.
        this._Specification.LoadData(); 
        return this._Specification; 
      }
    }

    /// <summary>
    /// Does not call the base method and returns only DSProperty entries, one per type from
    /// DTDataSection.GetDataSections(this, false). With no section types the array is empty.
    /// </summary>
    public override PropertyInfo[] GetProperties() {
      IEnumerable<Type> dsTypes = DTDataSection.GetDataSections(this, false);
      List<PropertyInfo> result = new List<PropertyInfo>();
      foreach (Type t in dsTypes) { result.Add(new DSProperty(t)); }
      return result.ToArray();
    }

    /// <summary>
    /// A synthetic property that stands for a data-section type. Name and PropertyType come from
    /// that type and DeclaringType is Pipe. Typed attribute lookup reads the section class's own
    /// attributes, so display attributes declared on a section appear on this property. Callers can
    /// rely on Name, PropertyType, DeclaringType, CanWrite, typed attribute lookup and GetValue.
    /// </summary>
    internal class DSProperty : PropertyInfo {

      private Type dsType;
      
      internal DSProperty(Type aDSType) {
        this.dsType = aDSType;
      }
      
      public override PropertyAttributes Attributes {
        get { throw new NotImplementedException(); }
      }
      public override bool CanRead {
        get { throw new NotImplementedException(); }
      }
      public override bool CanWrite {
        get { return true; }
      }
      public override Type DeclaringType {
        get { return typeof(Pipe); }
      }
      public override string Name {
        get { return this.dsType.Name; }
      }
      public override Type PropertyType {
        get { return this.dsType; }
      }
      public override Type ReflectedType {
        get { throw new NotImplementedException(); }
      }
      public override MethodInfo[] GetAccessors(bool nonPublic) {
        throw new NotImplementedException();
      }
      public override object[] GetCustomAttributes(bool inherit) {
        throw new NotImplementedException();
      }
      public override object[] GetCustomAttributes(Type attributeType, bool inherit) {
        return this.dsType.GetCustomAttributes(attributeType, inherit); 
      }
      public override MethodInfo GetGetMethod(bool nonPublic) {
        throw new NotImplementedException();
      }
      public override ParameterInfo[] GetIndexParameters() {
        throw new NotImplementedException();
      }
      public override MethodInfo GetSetMethod(bool nonPublic) {
        throw new NotImplementedException();
      }
      public override object GetValue(object obj, BindingFlags invokeAttr, Binder binder, object[] index, CultureInfo culture) {

        // Returns the first section in the pipe's Specification whose runtime type equals this
        // exact type, so a subclass of it does not match. Returns null when none matches. Reading
        // Specification also triggers LoadData.
        return (obj as Pipe).Specification.FirstOrDefault(t => t.GetType().Equals(this.dsType));

      }
      public override bool IsDefined(Type attributeType, bool inherit) {
        throw new NotImplementedException();
      }
      public override void SetValue(object obj, object value, BindingFlags invokeAttr, Binder binder, object[] index, CultureInfo culture) {
        throw new NotImplementedException();
      }
    }

    /// <summary>
    /// Длина
    /// </summary>
    [Browsable(false)]
    public double _Length { get; set; }
    [NotMapped]
    [DisplayNameRes(name: nameof(Length), resourceType: typeof(Resources))]
    public double Length { 
      // Unlike OD and ID, Length's accessors take their id from SimulatorContext.DomainIds rather
      // than a fixed number.
      get { return GetMeasured(() => this._Length, SimulatorContext.DomainIds.DepthAndLength); }
      set { SetMeasured(Length, value, v => this._Length = v, SimulatorContext.DomainIds.DepthAndLength); }
    }
    /// <summary>
    /// Справочник довольно большой, поэтому используем EFLink - чтоб подтягивать по необходимости, а не сразу
    /// </summary>
    [Browsable(false)]
    [NotMapped]
    public EFLink<Pipe, SteelGrade> SteelGradeLink { get; set; }
    /// <summary>
    /// This static expression names _SteelGrade for the link. The Id and entity accessors below
    /// mirror the pipe-type ones.
    /// </summary>
    static Expression<Func<Pipe, SteelGrade>> steelGradeProperty = (t)=>t._SteelGrade;

    /// <summary>
    /// Id Марки стали
    /// </summary>
    [Browsable(false)]
    public Int64? _SteelGradeId {
      get { return this.SteelGradeLink.Id; }
      set { this.SteelGradeLink.Id = value; }
    }

    /// <summary>
    /// Марка стали
    /// </summary>
    [Browsable(false)]
    public SteelGrade _SteelGrade {
      get { return this.SteelGradeLink.Entity; }
      set { this.SteelGradeLink.OnContextLoad(value); }
    }

    [NotMapped]
    [DisplayNameRes(name: nameof(SteelGrade), resourceType: typeof(Resources))]
    public SteelGrade SteelGrade {
      get { return _SteelGrade; }
      set { SetValue(_SteelGrade, value, v => this.SteelGradeLink.Entity = v); }
    }


  }

  /// <summary>
  /// A link from a casing string to a pipe whose candidate list depends on the owner's hole
  /// diameter. The constraint makes Entity1 a CasingString, so the cast in AvailableEntities
  /// succeeds for a non-null owner.
  /// </summary>
  public class CasingPipe<Entity1> : EFLink<Entity1, Pipe> where Entity1 : CasingString{
    public CasingPipe(Entity1 Owner, Expression<Func<Entity1, Pipe>> aPipeProperty) : base(Owner, aPipeProperty) { }

    public override List<Pipe> AvailableEntities {
      // Queries the owner's context on each read, so the list follows the current _HoleDiameter.
      get { return GetSuitablePipes(this.Owner.Context, (this.Owner as CasingString)._HoleDiameter); }
    }
    
    public static List<Pipe> GetSuitablePipes(CoreContext aContext, double _HoleDiameter) {
      // Keeps pipes whose type has _SystemId equal to PipeType.CasingId and whose raw _OD is
      // strictly below the hole diameter. For example, with _HoleDiameter 215.9 a casing pipe with
      // _OD 177.8 is kept, one with 215.9 is not, and a pipe of another type is never kept. ToList
      // runs the query at once.
      return aContext.Set<Pipe>().Where(t => t._PipeType._SystemId == PipeType.CasingId && t._OD < _HoleDiameter).ToList();
    }
    
  }


}
