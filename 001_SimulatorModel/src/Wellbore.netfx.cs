/*
 * Models the wellbore of a project: an original hole that starts at the project's top, and
 * sidetracks that branch from a parent wellbore at their kick-off point. Each wellbore owns
 * deviation survey points in HolePath. These are used to compute true vertical depth, horizontal
 * displacement and an assembled trajectory. SideTrack chains these calculations through Parent, so
 * a sidetrack's full path is its parent's path down to the KOP followed by its own points.
 * Underscored members hold the stored values, while public members convert them through
 * GetMeasured/SetMeasured.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;
using CalcLibrary.WellSurvey;
using EFCore;
using EFCore.ValidationExt;
using static SimulatorModel.Properties.Resources;

namespace SimulatorModel
{
  /// <summary>
  /// Обобщенный класс для хранения информации о стволе скважины, начиная от устья
  /// </summary>
  [DisplayNameRes(nameof(Wellbore))]
  public abstract class Wellbore : CustomEFObject, IDeviationSurveyOwner, IDeviated
  {
    /// <summary>
    /// Wires up the project ownership and the survey collection using the static expression fields.
    /// Static fields are initialized before any instance exists, so they are ready here.
    /// </summary>
    public Wellbore()
    {
      _Owner = new EFOwnership<Project, Wellbore>(this, ownerProperty, t => t.Wellbores);
      _HolePath = new HoleDeviation<Wellbore, WellboreDeviationSurvey>(this, holePathProperty, (t, v) => t.Owner = v);
    }

    /// <summary>
    /// Техническое поле. Для реализации связи один-ко-многим.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [NotMapped]
    public EFOwnership<Project, Wellbore> _Owner { get; set; }

    /// <summary>
    /// OwnerId and _Name together form the unique index IX_Wellbore_Name, so a wellbore name must
    /// be unique within one project.
    /// </summary>
    [Browsable(false)]
    [Index("IX_Wellbore_Name", 1, IsUnique = true)]
    public long? OwnerId
    {
      get => _Owner.OwnerId;
      set => _Owner.OwnerId = value;
    }

    public Project Owner
    {
      get => _Owner.Owner;
      set => _Owner.Owner = value;
    }

    [Browsable(false)]
    [MaxLength(450)]
    [Index("IX_Wellbore_Name", 2, IsUnique = true)]
    public string _Name { get; set; }

    [DisplayNameRes(nameof(Name))]
    [EFCore.ValidationExt.Required]
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    public string Name
    {
      get => _Name;
      set => SetValue(Name, value, (v) => _Name = v);
    }

    [Browsable(false)]
    public HoleDeviation<Wellbore, WellboreDeviationSurvey> _HolePath { get; private set; }

    [DisplayNameRes(nameof(WellPath))]
    [DescriptionRes(nameof(WellPathDesc))]
    [NotMapped]
    public HoleDeviation<Wellbore, WellboreDeviationSurvey> HolePath
    {
      // LoadData is called on every access, so every caller gets the loaded survey points rather
      // than an empty, unloaded collection.
      get
      {
        _HolePath.LoadData();
        return _HolePath;
      }
    }

    [NotMapped]
    [DisplayNameRes(nameof(FullWellPath))]
    [DescriptionRes(nameof(FullWellPathDesc))]
    public IEnumerable<WellboreDeviationSurvey> FullPath
    {
      // The path ends at the last survey point if there is one, and otherwise at the stored
      // bottom. A path that cannot be built comes back as an empty list.
      get
      {
        var path = new List<WellboreDeviationSurvey>();
        var bottom = HolePath.Any() ? HolePath.LastOrDefault()._MD : _Bottom;
        FillPath(path, bottom);
        return path;
      }
    }

    [Browsable(false)]
    public abstract double _Top { get; }

    [DisplayNameRes(nameof(TopMD))]
    public double Top => GetMeasured(_Top, 1000);

    [Browsable(false)]
    public double _Bottom { get; set; }

    [DisplayNameRes(nameof(BottomMD))]
    [CustomValidation(typeof(Wellbore), nameof(BottomRange))]
    [NotMapped]
    public double Bottom
    {
      get => GetMeasured(_Bottom, 1000);
      set => SetMeasured(Bottom, value, (v) => _Bottom = v, 1000);
    }

    [Browsable(false)]
    [NotMapped]
    public double _TopTVD => GetTVD(_Top);

    [NotMapped]
    [DisplayNameRes(nameof(TopTVD))]
    public double TopTVD => GetMeasured(_TopTVD, 1000);

    [Browsable(false)]
    [NotMapped]
    public double _BottomTVD => GetTVD(_Bottom);

    [NotMapped]
    [DisplayNameRes(nameof(BottomTVD))]
    public double BottomTVD => GetMeasured(_BottomTVD, 1000);

    /// <summary>
    /// Computes TVD from this wellbore's own top and survey points.
    /// </summary>
    public virtual double GetTVD(double aMD)
    {
      return GetTVD(aMD, _Top, HolePath);
    }

    /// <summary>
    /// Null arguments fall back to this wellbore's _Top and HolePath. The calculator receives the
    /// distance below top (aMD - top), not the absolute MD.
    /// </summary>
    protected double GetTVD(double aMD, double? top = null, System.Collections.IList holePath = null)
    {
      if (!top.HasValue)
        top = _Top;
      if (holePath == null)
        holePath = HolePath;
      return Calculator.VerticalDisplacement(holePath, top.Value, aMD - top.Value);
    }

    public virtual double GetHorizontalDisplacement(double aMD)
    {
      return GetHorizontalDisplacement(aMD, _Top);
    }

    protected double GetHorizontalDisplacement(double aMD, double? top = null, System.Collections.IList holePath = null)
    {
      if (!top.HasValue)
        top = _Top;
      if (holePath == null)
        holePath = HolePath;
      return Calculator.HorizontalDisplacement(holePath, top.Value, aMD - top.Value);
    }

    /// <summary>
    /// Inverts GetTVD. If the TVD at aMaxMD does not exceed the target, aMaxMD is returned.
    /// Otherwise the secant routine searches MD between 0 and aMaxMD for the point where GetTVD(md)
    /// - aTVD reaches zero.
    /// </summary>
    public double GetMD(double aTVD, double aMaxMD)
    {
      if (GetTVD(aMaxMD) <= aTVD)
        return aMaxMD;
      return CalcLibrary.HoleCleaning.Clark.Clark.Secant((aMD) => GetTVD(aMD) - aTVD, 0, aMaxMD, 0.1);
    }

    public virtual void FillIntermediate(ISurvey aPoint)
    {
      Calculator.CalcIntermediatePoint(HolePath, aPoint);
    }

    /// <summary>
    /// Добавление бокового ствола скважины
    /// </summary>
    public SideTrack AddSidetrack()
    {
      SideTrack lResult = new SideTrack();
      lResult.Parent = this;
      lResult.Name = Owner.Wellbores.GetUniqueName(Properties.Resources.SideTrack);
      Owner.Wellbores.Attach(lResult);
      return lResult;
    }

    /// <summary>
    /// Skipped while ValidatingByContext is set. Otherwise Bottom must lie strictly below Top, and
    /// both are compared in their converted form. Bottom equal to Top fails.
    /// </summary>
    public static ValidationResult BottomRange(double value, ValidationContext context)
    {
      if (ValidatingByContext)
        return ValidationResult.Success;
      var well = context.ObjectInstance as Wellbore;
      if (value <= well.Top)
        return new ValidationResult(string.Format(Properties.Resources.ValueOfGTh_F2, Properties.Resources.Bottom, Properties.Resources.Top));
      return ValidationResult.Success;
    }

    /// <summary>
    /// Before this wellbore is deleted, every sidetrack whose Parent is this one is deleted. The
    /// query is repeated after each deletion because deleting changes the collection being
    /// searched. After that, the project's drilled intervals that reference this wellbore are
    /// removed, from a copied list so the collection can be modified during the loop.
    /// </summary>
    protected override void OnDeleting()
    {
      if (Owner != null)
      {
        while (true)
        {
          var sect = Owner.Wellbores.FirstOrDefault(t => t is SideTrack && (t as SideTrack).Parent == this);
          if (sect == null)
          {
            foreach (var i in Owner.DrilledIntervals.Where(t => t.Wellbore == this).ToList())
              Owner.DrilledIntervals.Delete(i);
            break;
          }
          Owner.Wellbores.Delete(sect);
        }
      }
    }

    private static Expression<Func<Wellbore, Project>> ownerProperty = t => t.Owner;
    private static Expression<Func<Wellbore, ICollection<WellboreDeviationSurvey>>> holePathProperty = t => t._HolePath;

    /// <summary>
    /// Finds the MD where two wellbores diverge. Each one is expanded into its chain from the root
    /// down, and the chains are compared. For example, two sidetracks A and B of the same hole O
    /// give [O,A] and [O,B], which differ at index 1, so the result is min(A._Top, B._Top). For [O]
    /// versus [O,A], the shorter chain runs out and the result is A._Top. Different roots give 0.
    /// Identical chains give the bottom of the last section.
    /// </summary>
    public static double GetBranchPoint(Wellbore aSection1, Wellbore aSection2)
    {
      var getseclist = new Func<Wellbore, List<Wellbore>>((aSection) =>
      {
        var lSeclist = new List<Wellbore>();
        while (aSection != null)
        {
          // Inserting at index 0 keeps the root first, because the loop climbs from the given
          // section up to its ancestors.
          lSeclist.Insert(0, aSection);
          if (aSection is SideTrack)
            aSection = (aSection as SideTrack).Parent;
          else
            aSection = null;
        }
        return lSeclist;
      });
      var seclist1 = getseclist(aSection1);
      var seclist2 = getseclist(aSection2);
      for (int i = 0; i < Math.Max(seclist1.Count, seclist2.Count); i++)
      {
        if (i > seclist1.Count - 1)
          return seclist2[i]._Top;
        if (i > seclist2.Count - 1)
          return seclist1[i]._Top;
        if (seclist1[i] != seclist2[i])
        {
          if (i != 0)
            return Math.Min(seclist1[i]._Top, seclist2[i]._Top);
          else
            return 0;
        }
      }
      return seclist1[seclist1.Count - 1]._Bottom;
    }

    /// <summary>
    /// Заполняет траекторию на интервале по MD от точек отклонения скважины
    /// </summary>
    /// <param name="aPath">Заполняемый список траектории на интервале</param>
    /// <param name="aBottom">Глубина окончания интервала по MD</param>
    /// <returns>Возвращает, что траектория сформирована</returns>
    public virtual bool FillPath(IList<WellboreDeviationSurvey> aPath, double aBottom)
    {
      // Appends this wellbore's survey points between _Top and aBottom to aPath. Points above _Top
      // are skipped. A point deeper than aBottom is replaced by an interpolated point exactly at
      // aBottom, and the walk stops there. For example, with points at 0, 500 and 1000, _Top 0 and
      // aBottom 700, the path gets 0, 500 and an interpolated 700. It returns false when aBottom
      // is not below _Top, when there are no survey points, or when aPath ends up empty.
      if (aBottom <= _Top)
        return false;

      if (HolePath.Count == 0)
        return false;

      foreach (var item in HolePath)
      {
        if (item._MD < _Top)
          continue;
        if (item._MD > aBottom)
        {
          var point = new WellboreDeviationSurvey() { _MD = aBottom };
          FillIntermediate(point);
          aPath.Add(point);
          break;
        }
        else
        {
          aPath.Add(item);
          if (item._MD == aBottom)
            break;
        }
      }
      // Checks aPath as a whole, so points a sidetrack's parent added earlier count here too.
      if (aPath.LastOrDefault() == null)
        return false;
      // If the survey ends above aBottom, the path is extended straight to aBottom using the last
      // point's angle and azimuth.
      if (aPath.LastOrDefault()._MD < aBottom)
        aPath.Add(new WellboreDeviationSurvey() { _MD = aBottom, _Angle = aPath.LastOrDefault()._Angle, _Azimuth = aPath.LastOrDefault()._Azimuth });
      return true;
    }

  }

  [DisplayNameRes(nameof(OriginalHole))]
  public class OriginalHole : Wellbore
  {
    /// <summary>
    /// The original hole starts at the project's top rather than at a stored value.
    /// </summary>
    public override double _Top => Owner._Top;

    /// <summary>
    /// Above its top the hole is treated as vertical, so TVD equals MD. Below the top, the surveyed
    /// TVD is added to the top depth.
    /// </summary>
    public override double GetTVD(double aMD)
    {
      if (aMD <= _Top)
        return aMD;
      return _Top + base.GetTVD(aMD);
    }

    /// <summary>
    /// After a successful fill, a vertical surface point at MD 0 is prepended if the path starts
    /// deeper, so the path always begins at the surface.
    /// </summary>
    public override bool FillPath(IList<WellboreDeviationSurvey> aPath, double aBottom)
    {
      if (base.FillPath(aPath, aBottom))
      {
        if (aPath.FirstOrDefault()._MD > 0)
          aPath.Insert(0, new WellboreDeviationSurvey() { _MD = 0, _Angle = 0, _Azimuth = 0 });
        return true;
      }
      return false;
    }
  }

  [DisplayNameRes(nameof(SideTrack))]
  public class SideTrack : Wellbore
  {

    /// <summary>
    /// Links the sidetrack to its parent wellbore through an EF link keyed by _ParentId.
    /// </summary>
    public SideTrack()
    {
      ParentLink = new EFCore.EFLink<SideTrack, Wellbore>(this, parentProperty);
    }

    [Browsable(false)]
    public double _KOP { get; set; }

    [NotMapped]
    [DisplayNameRes(nameof(KOP))]
    [CustomValidation(typeof(SideTrack), nameof(KOPRange))]
    public double KOP
    {
      get => GetMeasured(_KOP, 1000);
      set => SetMeasured(KOP, value, (v) => _KOP = v, 1000);
    }

    [Browsable(false)]
    [NotMapped]
    public EFLink<SideTrack, Wellbore> ParentLink { get; set; }

    [Browsable(false)]
    public long? _ParentId
    {
      get => ParentLink.Id;
      set => ParentLink.Id = value;
    }

    /// <summary>
    /// _Parent is the stored side of the link, and setting it records an entity loaded from the
    /// context. The Parent property below is the one to use for edits, because it goes through
    /// SetValue.
    /// </summary>
    [Browsable(false)]
    public Wellbore _Parent
    {
      get => ParentLink.Entity;
      set => ParentLink.OnContextLoad(value);
    }

    [NotMapped]
    public Wellbore Parent
    {
      get => _Parent;
      set => SetValue(_Parent, value, (v) => ParentLink.Entity = v);
    }

    /// <summary>
    /// A sidetrack begins at its kick-off point.
    /// </summary>
    public override double _Top => _KOP;

    /// <summary>
    /// There are three cases. If the sidetrack's own survey starts above the KOP, that survey is
    /// used as a complete path from 0. Below the KOP, when the sidetrack has a point deeper than 1,
    /// the parent's points above that depth are joined to the sidetrack's own points from that
    /// depth on, and TVD is computed from 0 on that combined path. In all other cases the parent's
    /// TVD is used.
    /// </summary>
    public override double GetTVD(double aMD)
    {
      if (HolePath?.Count > 0 && HolePath[0]._MD < _KOP)
      {
        return base.GetTVD(aMD, top: 0, holePath: null);
      }

      if (aMD > _KOP)
      {
        if (HolePath?.Count > 0)
        {
          var startdepth = HolePath.FirstOrDefault(f => f._MD > 1)?._MD;
          if (startdepth > 1)
          {
            var topwellplan = Parent.HolePath.Where(f => f._MD < startdepth).Concat(
                                       HolePath.Where(f => f._MD >= startdepth)).ToList();
            return base.GetTVD(aMD, top: 0, holePath: topwellplan);

          }
        }
      }
      return Parent.GetTVD(aMD);
    }

    /// <summary>
    /// Uses the same three cases as GetTVD, but computes horizontal displacement.
    /// </summary>
    public override double GetHorizontalDisplacement(double aMD)
    {
      if (HolePath?.Count > 0 && HolePath[0]._MD < _KOP)
      {
        return base.GetHorizontalDisplacement(aMD, top: 0, holePath: null);
      }

      if (aMD > _KOP)
      {
        if (HolePath?.Count > 0)
        {
          var startdepth = HolePath.FirstOrDefault(f => f._MD > 1)?._MD;
          if (startdepth > 1)
          {
            var topwellplan = Parent.HolePath.Where(f => f._MD < startdepth).Concat(
                                       HolePath.Where(f => f._MD >= startdepth)).ToList();
            return base.GetHorizontalDisplacement(aMD, top: 0, holePath: topwellplan);

          }
        }
      }

      return Parent.GetHorizontalDisplacement(aMD);
    }

    /// <summary>
    /// Points at or above the KOP are first filled from the parent's trajectory before this
    /// wellbore's own interpolation runs.
    /// </summary>
    public override void FillIntermediate(ISurvey aPoint)
    {
      if (aPoint.Depth <= _Top)
      {
        Parent.FillIntermediate(aPoint);
      }
      base.FillIntermediate(aPoint);
    }

    /// <summary>
    /// Skipped while ValidatingByContext is set. The KOP must lie within the parent's [_Top,
    /// _Bottom], with both ends included. The null returned on success is ValidationResult.Success.
    /// </summary>
    public static ValidationResult KOPRange(double value, ValidationContext context)
    {
      if (ValidatingByContext)
        return ValidationResult.Success;
      var sidetrack = context.ObjectInstance as SideTrack;
      if (sidetrack._KOP >= sidetrack.Parent._Top && sidetrack._KOP <= sidetrack.Parent._Bottom)
      {
        return null;
      }
      return new ValidationResult(Properties.Resources.KOPDepthValidation);
    }

    /// <summary>
    /// Builds the path in two stages. The parent fills aPath down to this sidetrack's KOP, and then
    /// the base method appends this sidetrack's own points below the KOP. The result is false
    /// without a parent or when the parent's part fails.
    /// </summary>
    public override bool FillPath(IList<WellboreDeviationSurvey> aPath, double aBottom)
    {
      if (Parent == null)
        return false;
      if (!Parent.FillPath(aPath, _Top))
        return false;
      // The path ends at the requested bottom.
      return base.FillPath(aPath, aBottom);
    }

    private static Expression<Func<SideTrack, Wellbore>> parentProperty = t => t._Parent;
  }

  /// <summary>
  /// One survey point owned by a wellbore. Ownership links it into the owner's HolePath collection
  /// and exposes the owner as the generic survey owner.
  /// </summary>
  public class WellboreDeviationSurvey : DeviationSurvey
  {
    public WellboreDeviationSurvey() : base()
    {
      _Owner = new EFOwnership<Wellbore, WellboreDeviationSurvey>(this, ownerProperty, t => t.HolePath);
    }

    /// <summary>
    /// Техническое поле. Для реализации связи один-ко-многим.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [NotMapped]
    public EFOwnership<Wellbore, WellboreDeviationSurvey> _Owner { get; set; }

    [Browsable(false)]
    public long? OwnerId
    {
      get => _Owner.OwnerId;
      set => _Owner.OwnerId = value;
    }

    [Browsable(false)]
    public Wellbore Owner
    {
      get => _Owner.Owner;
      set => _Owner.Owner = value;
    }

    [Browsable(false)]
    public override IDeviationSurveyOwner dsOwner => Owner;

    private static Expression<Func<WellboreDeviationSurvey, Wellbore>> ownerProperty = t => t.Owner;

  }

}
