/*
 * Models a well project's wellbores: an original hole and sidetracks that branch from a parent
 * hole at a kick-off depth. Each wellbore keeps its own survey points, lazily loaded through
 * HolePath, and converts measured depth to vertical depth and horizontal offset via Calculator.
 * Sidetracks fall back to, or splice in, their parent's survey when their own points do not cover
 * the depth asked for. FillPath walks the parent chain top-down, so a sidetrack's full path holds
 * the parent's points down to the kick-off followed by its own. Validators check that the bottom
 * lies below the top and that a kick-off lies within the parent hole.
 */
using CalcLibrary.HoleCleaning.Clark;
using CalcLibrary.WellSurvey;
using EFCore;
using EFCore.ValidationExt;
using SimulatorModel.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;

namespace SimulatorModel
{
    /// <summary>
    /// Ствол скважины. Бурение происходит в пределах активного ствола.
    /// Может быть эмулированным пилотный ствол бокового ствола.
    /// </summary>
    [DisplayNameRes(typeof(Resources), nameof(Resources.Wellbore))]
    public class Wellbore : CustomEFObject, IDeviationSurveyOwner, IDeviated
    {
        private static Expression<Func<Wellbore, Project>> ownerProperty = t => t.Owner;
        private static Expression<Func<Wellbore, ICollection<WellboreDeviationSurvey>>> holePathProperty = t => t._HolePath;


        public Wellbore()
        {
            // OwnerId and Owner both forward to _Owner, so it must exist before any of them is
            // read or set; the lambda names the project's Wellbores collection on the owner side
            // of the relation.
            _Owner = new EFOwnership<Project, Wellbore>(this, ownerProperty, t => t.Wellbores);
            // The setter lambda is given to the survey collection so each point added to it can be
            // pointed back at this wellbore as its owner.
            _HolePath = new HoleDeviation<Wellbore, WellboreDeviationSurvey>(
            this, holePathProperty, (t, v) => t.Owner = v);
        }



        #region База данных

        /// <summary>
        /// ИД владельца.
        /// </summary>
        [Browsable(false), NotMapped]
        public EFOwnership<Project, Wellbore> _Owner { get; set; }


        /// <summary>
        /// ИД владельца.
        /// </summary>
        [Browsable(false), Index("IX_Wellbore_Name", 1, IsUnique = true)]
        public long? OwnerId
        {
            // OwnerId and _Name form the unique index IX_Wellbore_Name, so names are unique within
            // one project; AddSidetrack relies on GetUniqueName to stay inside that rule.
            get => _Owner.OwnerId;
            set => _Owner.OwnerId = value;
        }



        /// <summary>
        /// Проект скважины.
        /// </summary>
        public Project Owner
        {
            get => _Owner.Owner;
            set => _Owner.Owner = value;
        }

        /// <summary>
        /// Имя.
        /// </summary>
        [MaxLength(450), Browsable(false), Index("IX_Wellbore_Name", 2, IsUnique = true)]
        public string _Name { get; set; }

        /// <summary>
        /// Имя.
        /// </summary>
        [EFCore.ValidationExt.Required]
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(Resources.Name))]
        public string Name
        {
            get => _Name;
            set => SetValue(Name, value, v => _Name = v);
        }

        #endregion

        #region Траектория


        /// <summary>
        /// Траектория ствола.
        /// </summary>
        [Browsable(false)]
        public HoleDeviation<Wellbore, WellboreDeviationSurvey> _HolePath { get; private set; }

        /// <summary>
        /// Траектория бурения.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(Resources.WellPath))]
        [DescriptionRes(typeof(Resources), nameof(Resources.WellPathDesc))]
        public HoleDeviation<Wellbore, WellboreDeviationSurvey> HolePath
        {
            get
            {
                // LoadData runs on every read of HolePath, so callers always get the collection
                // after its loading step, never the raw field.
                _HolePath.LoadData();
                return _HolePath;
            }
        }

        /// <summary>
        /// Полная траектория ствола.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(Resources.FullWellPath))]
        [DescriptionRes(typeof(Resources), nameof(Resources.FullWellPathDesc))]
        public IEnumerable<WellboreDeviationSurvey> FullPath
        {
            get
            {
                var path = new List<WellboreDeviationSurvey>();
                // The path ends at the deepest surveyed point when there is a survey; with no
                // points it targets _Bottom, and FillPath then returns an empty list.
                var depth = HolePath.Any() ? HolePath.LastOrDefault()._MD : _Bottom;
                FillPath(path, depth);
                return path;
            }
        }
        //работать с внутренним значением, потому что необходимо указывать нужный план бурения
        [Browsable(false)]
        public virtual double _Top => throw new NotSupportedException();

        [DisplayNameRes(typeof(Resources), nameof(Resources.TopMD))]
        public double Top => GetMeasured(_Top, SimulatorContext.DomainIds.DepthAndLength);

        [Browsable(false)]
        public double _Bottom { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(Resources.BottomMD))]
        [CustomValidation(typeof(Wellbore), nameof(BottomRange))]
        public double Bottom
        {
            get => GetMeasured(_Bottom, SimulatorContext.DomainIds.DepthAndLength);
            set => SetMeasured(Bottom, value, v => _Bottom = v, SimulatorContext.DomainIds.DepthAndLength);
        }

        [Browsable(false), NotMapped]
        public double _TopTVD => GetTVD(_Top);

        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(Resources.TopTVD))]
        public double TopTVD => GetMeasured(_TopTVD, SimulatorContext.DomainIds.DepthAndLength);

        [Browsable(false), NotMapped]
        public double _BottomTVD => GetTVD(_Bottom);

        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(Resources.BottomTVD))]
        public double BottomTVD => GetMeasured(_BottomTVD, SimulatorContext.DomainIds.DepthAndLength);

        /// <summary>
        /// Public entry point: subclasses override this to add their own offsets or parent
        /// fallbacks, while the protected overload does the raw calculation.
        /// </summary>
        public virtual double GetTVD(double aMD) => GetTVD(aMD, _Top, HolePath);

        /// <summary>
        /// A null top falls back to _Top and a null path to HolePath; the calculator receives the
        /// start depth and the length below it, e.g. top 1200 and aMD 1500 give a length of 300.
        /// </summary>
        protected double GetTVD(double aMD, double? top = null, IList holePath = null)
        {
            if (!top.HasValue || !top.HasValue)
            {
                top = _Top;
            }
            if (holePath == null)
            {
                holePath = HolePath;
            }

            return Calculator.VerticalDisplacement(holePath, top.Value, aMD - top.Value);
        }

        public virtual double GetHorizontalDisplacement(double aMD) => GetHorizontalDisplacement(aMD, _Top);

        /// <summary>
        /// Same defaults as GetTVD; the survey list and the length below top are passed to
        /// Calculator.HorizontalDisplacement.
        /// </summary>
        protected double GetHorizontalDisplacement(double aMD, double? top = null, IList holePath = null)
        {
            if (!top.HasValue || !top.HasValue)
            {
                top = _Top;
            }
            if (holePath == null)
            {
                holePath = HolePath;
            }

            return Calculator.HorizontalDisplacement(holePath, top.Value, aMD - top.Value);
        }

        /// <summary>
        /// Inverts GetTVD: if the vertical depth at aMaxMD does not reach aTVD, aMaxMD itself is
        /// returned; otherwise Clark.Secant searches measured depths from 0 to aMaxMD for the root
        /// of GetTVD(md) - aTVD. GetTVD is virtual, so the subclass conversion is used.
        /// </summary>
        public double GetMD(double aTVD, double aMaxMD)
        {
            if (GetTVD(aMaxMD) <= aTVD)
            {
                return aMaxMD;
            }

            return Clark.Secant((aMD) => GetTVD(aMD) - aTVD, 0, aMaxMD, 0.1);
        }

        public virtual void FillIntermediate(ISurvey aPoint) => Calculator.CalcIntermediatePoint(HolePath, aPoint);

        /// <summary>
        /// Добавление бокового ствола на заданной виртуальной глубине.
        /// </summary>
        /// <returns></returns>
        public SideTrack AddSidetrack()
        {
            // The new sidetrack is linked to this wellbore and registered in the project before
            // the caller sets its kick-off depth.
            var t = new SideTrack();
            t.Parent = this;
            t.Name = Owner.Wellbores.GetUniqueName(Resources.SideTrack);
            Owner.Wellbores.Attach(t);
            return t;
        }

        /// <summary>
        /// When the inherited ValidatingByContext flag is set the check is skipped and counts as
        /// passed. Otherwise the bottom must be strictly deeper than Top; a bottom equal to the
        /// top, e.g. both 1000, fails.
        /// </summary>
        public static ValidationResult BottomRange(double value, ValidationContext context)
        {
            if (ValidatingByContext)
            {
                return ValidationResult.Success;
            }

            var wellbore = context.ObjectInstance as Wellbore;
            if (value <= wellbore.Top)
            {
                return new ValidationResult(string.Format(Resources.ValueOfGTh_F2, Resources.Bottom, Resources.Top));
            }

            return ValidationResult.Success;
        }
        #endregion

        /// <summary>
        /// Child sidetracks are found and deleted one at a time, with the project's wellbores
        /// searched again after each deletion instead of iterating the collection while it changes.
        /// Once none is left, the drilled intervals of this wellbore are collected into a list
        /// first and then deleted.
        /// </summary>
        protected override void OnDeleting()
        {
            if (Owner != null)
            {
                while (true)
                {
                    var sidetrack = Owner.Wellbores.FirstOrDefault(t => t is SideTrack && ((t as SideTrack).Parent == this));
                    if (sidetrack == null)
                    {
                        var intervals = Owner.DrilledIntervals.Where(t => t.Wellbore == this).ToList();
                        foreach (var item in intervals)
                        {
                            Owner.DrilledIntervals.Delete(item);
                        }
                        return;
                    }
                    else
                    {
                        Owner.Wellbores.Delete(sidetrack);
                    }
                }
            }
        }

        /// <summary>
        /// Возвращает точку ветвления двух участков.
        /// </summary>
        /// <param name="aSection1"></param>
        /// <param name="aSection2"></param>
        /// <returns></returns>
        public static double GetBranchPoint(Wellbore aSection1, Wellbore aSection2)
        {
            // Builds the chain from the root hole down to the given section, e.g. [original,
            // sidetrack B, sidetrack C] for C drilled from B.
            Func<Wellbore, List<Wellbore>> getsidetracks = aSection =>
            {
                var l = new List<Wellbore>();
                while (aSection != null)
                {
                    l.Insert(0, aSection);
                    if (aSection is SideTrack side)
                    {
                        aSection = side.Parent;
                    }
                    else
                    {
                        aSection = null;
                    }
                }
                return l;
            };
            var sidetracks1 = getsidetracks.Invoke(aSection1);
            var sidetracks2 = getsidetracks.Invoke(aSection2);
            // The chains are compared level by level. With A the original, B drilled from A at
            // 1500, C drilled from B at 2000 and D drilled from A at 1200: C against B runs past
            // the end of B's chain and returns C's top, 2000; C against D differs at level 1 and
            // returns min(1500, 1200) = 1200; different roots give 0, and identical chains give
            // the section's bottom.
            for (var i = 0; i < Math.Max(sidetracks1.Count, sidetracks2.Count); i++)
            {
                if (i > sidetracks1.Count - 1)
                {
                    return sidetracks2[i]._Top;
                }
                else if (i > sidetracks2.Count - 1)
                {
                    return sidetracks1[i]._Top;
                }
                else if (sidetracks1[i] != sidetracks2[i])
                {
                    return i == 0 ? 0 : Math.Min(sidetracks1[i]._Top, sidetracks2[i]._Top);
                }
            }
            return sidetracks1[sidetracks1.Count - 1]._Bottom;
        }

        /// <summary>
        /// Appends this hole's points from _Top down to aBottom to aPath, which may already hold a
        /// parent's points. It returns false when aBottom is not below _Top, when there is no
        /// survey, or when aPath ends up empty.
        /// </summary>
        public virtual bool FillPath(IList<WellboreDeviationSurvey> aPath, double aBottom)
        {
            if (aBottom <= _Top)
            {
                return false;
            }

            if (HolePath.Count == 0)
            {
                return false;
            }

            //добавляем точки траектории, входящие в интересующий интервал
            foreach (var item in HolePath)
            {
                // Points above the top of this hole are skipped; a point exactly at aBottom ends
                // the walk without interpolation.
                if (item._MD >= _Top)
                {
                    if (item._MD > aBottom)
                    {
                        // The first point deeper than aBottom is replaced by a point interpolated
                        // at aBottom through the virtual FillIntermediate. For example, points at
                        // 0, 500 and 1000 with aBottom 800 give 0, 500 and an interpolated 800.
                        var s = new WellboreDeviationSurvey() { _MD = aBottom };
                        FillIntermediate(s);
                        aPath.Add(s);
                        break;
                    }
                    else
                    {
                        aPath.Add(item);
                        if (item._MD == aBottom)
                        {
                            break;
                        }
                    }
                }
            }

            if (aPath.LastOrDefault() == null)
            {
                return false;
            }

            //если глубина ниже последней точки, то добавляем 
            if (aPath.LastOrDefault()._MD < aBottom)
            {
                aPath.Add(new WellboreDeviationSurvey()
                {
                    _MD = aBottom,
                    _Angle = aPath.LastOrDefault()._Angle,
                    _Azimuth = aPath.LastOrDefault()._Azimuth,
                });
            }
            return true;
        }
    }
    #region Типы стволов

    #region Скважина

    /// <summary>
    /// Скважина.
    /// </summary>
    [DisplayNameRes(typeof(Resources), nameof(Resources.OriginalHole))]
    public class OriginalHole : Wellbore
    {
        /// <summary>
        /// The original hole starts at the project's top depth.
        /// </summary>
        public override double _Top => Owner._Top;

        public override double GetTVD(double aMD)
        {
            // Above the project's top the hole is taken as vertical, so TVD equals MD; below it
            // the calculated vertical depth is shifted down by that top.
            if (aMD <= _Top)
            {
                return aMD;
            }

            return _Top + base.GetTVD(aMD);
        }



        public override bool FillPath(IList<WellboreDeviationSurvey> aPath, double aBottom)
        {
            if (base.FillPath(aPath, aBottom))
            {
                //если первая точка больше глубины входа в план посадки, то "продлеваем" наклонно направленную часть.
                if (aPath.FirstOrDefault()._MD > 0)
                {
                    aPath.Insert(0, new WellboreDeviationSurvey() { _MD = 0, _Angle = 0, _Azimuth = 0 });
                }

                return true;
            }
            return false;
        }


    }

    #endregion

    #region Боковой ствол

    /// <summary>
    /// Боковой ствол.
    /// </summary>
    [DisplayNameRes(typeof(Resources), nameof(Resources.SideTrack))]
    public class SideTrack : Wellbore
    {
        /// <summary>
        /// The parent relation is held in an EFLink so the parent's id and entity stay in step when
        /// loaded or assigned.
        /// </summary>
        static Expression<Func<SideTrack, Wellbore>> parentProperty = t => t._Parent;

        public SideTrack()
        {
            ParentLink = new EFLink<SideTrack, Wellbore>(this, parentProperty);
        }

        #region База данных


        [Browsable(false)]
        public double _KOP { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(Resources.KOP))]
        [CustomValidation(typeof(SideTrack), nameof(KOPRange))]
        public double KOP
        {
            get => GetMeasured(_KOP, SimulatorContext.DomainIds.DepthAndLength);
            set => SetMeasured(KOP, value, v => _KOP = v, SimulatorContext.DomainIds.DepthAndLength);
        }

        [Browsable(false), NotMapped]
        public EFLink<SideTrack, Wellbore> ParentLink { get; set; }

        [Browsable(false)]
        public long? _ParentId { get => ParentLink.Id; set => ParentLink.Id = value; }

        /// <summary>
        /// Loading from the database goes through OnContextLoad, while the public Parent setter
        /// goes through SetValue and assigns the link's Entity.
        /// </summary>
        [Browsable(false)]
        public Wellbore _Parent { get => ParentLink.Entity; set => ParentLink.OnContextLoad(value); }

        [NotMapped]
        public Wellbore Parent
        {
            get => _Parent;
            set => SetValue(_Parent, value, v => ParentLink.Entity = v);
        }

        #endregion

        /// <summary>
        /// A sidetrack starts at its kick-off depth, which is also the depth used by GetBranchPoint
        /// and by the parent's FillPath cut.
        /// </summary>
        public override double _Top => _KOP;

        public override double GetTVD(double aMD)
        {
            // If the sidetrack's own survey starts above the kick-off, it is treated as a complete
            // path from depth 0. Otherwise, below the kick-off, parent points shallower than the
            // sidetrack's first point deeper than 1 are spliced with its own points from that
            // depth on; e.g. parent 0, 500, 1000, 1400 and own 1500, 1800 give 0, 500, 1000, 1400,
            // 1500, 1800. In every other case the parent answers.
            if (HolePath?.Count > 0 && HolePath[0]._MD < _KOP)
            {
                return GetTVD(aMD, 0);
            }
            else if ((aMD > _KOP) && (HolePath?.Count > 0))
            {
                var startdepth = HolePath.FirstOrDefault(f => f._MD > 1)?._MD;
                if (startdepth > 1)
                {
                    var point = Parent.HolePath.Where(f => f._MD < startdepth).Concat(HolePath.Where(f => f._MD >= startdepth)).ToList();
                    return GetTVD(aMD, 0, point);
                }
            }
            return Parent.GetTVD(aMD);
        }

        /// <summary>
        /// Follows the same three cases as GetTVD: own survey from 0, parent points spliced before
        /// the sidetrack's own, or the parent's result.
        /// </summary>
        public override double GetHorizontalDisplacement(double aMD)
        {
            if (HolePath?.Count > 0 && HolePath[0]._MD < _KOP)
            {
                return GetHorizontalDisplacement(aMD, 0);
            }
            else if ((aMD > _KOP) && (HolePath?.Count > 0))
            {
                var startdepth = HolePath.FirstOrDefault(f => f._MD > 1)?._MD;
                if (startdepth > 1)
                {
                    var point = Parent.HolePath.Where(f => f._MD < startdepth).Concat(HolePath.Where(f => f._MD >= startdepth)).ToList();
                    return GetHorizontalDisplacement(aMD, 0, point);
                }
            }
            return Parent.GetHorizontalDisplacement(aMD);
        }

        public override void FillIntermediate(ISurvey aPoint)
        {
            // A point at or above the kick-off lies on the parent hole, so the parent's survey is
            // interpolated for it first.
            if (aPoint.Depth <= _Top)
            {
                Parent.FillIntermediate(aPoint);
            }
            base.FillIntermediate(aPoint);
        }

        /// <summary>
        /// Skipped while ValidatingByContext is set. The test reads the stored _KOP and the
        /// parent's stored top and bottom; a kick-off equal to either bound passes.
        /// </summary>
        public static ValidationResult KOPRange(double value, ValidationContext context)
        {
            if (ValidatingByContext)
            {
                return ValidationResult.Success;
            }
            var sidetrack = context.ObjectInstance as SideTrack;

            if ((sidetrack._KOP < sidetrack.Parent._Top) || (sidetrack._KOP > sidetrack.Parent._Bottom))
            {
                return new ValidationResult(Resources.KOPDepthValidation);
            }
            return null;
        }

        /// <summary>
        /// Without a parent no path can be built. The parent fills aPath down to this sidetrack's
        /// kick-off, so parent points below the branch are excluded, and base.FillPath then appends
        /// this hole's own points into the same list.
        /// </summary>
        public override bool FillPath(IList<WellboreDeviationSurvey> aPath, double aBottom)
        {
            if (Parent == null)
            {
                return false;
            }
            // строим путь до основного ствола
            if (!Parent.FillPath(aPath, _Top))
            {
                return false;
            }

            // строим путь до самого бокового ствола

            return base.FillPath(aPath, aBottom);
        }
    }

    #endregion

    #endregion Типы стволов

    /// <summary>
    /// Класс заменяющий человеческие имена классов.
    /// </summary>
    public class CategoryAttribute : System.ComponentModel.CategoryAttribute
    {
        public CategoryAttribute(string category) : base(category)
        { }

        /// <summary>
        /// The category string passed to the attribute is used as a key into the project resources
        /// to get the displayed category text.
        /// </summary>
        protected override string GetLocalizedString(string value) => Resources.ResourceManager.GetString(value);
    }


    /// <summary>
    /// Класс проверки полей.
    /// </summary>
    [NotMapped]
    public class ChildValidator<T>
    {

        /// <summary>
        /// A validator is a pair of delegates: one deciding whether the rule applies in a given
        /// context, one testing the owner, plus the message reported on failure.
        /// </summary>
        public ChildValidator(Func<ValidationContext, bool> aIsApplicable,
            Func<T, ValidationContext, bool> aIsValid,
            string aErrorMessage)
        {
            isApplicable = aIsApplicable;
            isValid = aIsValid;
            ErrorMessage = aErrorMessage;
        }



        public ValidationResult Validate(T aOwner, ValidationContext aValidationContext)
        {
            // A rule that does not apply counts as passed, so isValid runs only where isApplicable
            // allows it.
            if (!isApplicable(aValidationContext))
            {
                return ValidationResult.Success;
            }

            if (isValid(aOwner, aValidationContext))
            {
                return ValidationResult.Success;
            }

            return new ValidationResult(ErrorMessage);
        }

        public void Validate(T aOwner, ValidationContext aValidationContext, IList<ValidationResult> aFailedChecks)
        {
            var result = Validate(aOwner, aValidationContext);
            // Only failures are appended; passing rules leave aFailedChecks unchanged.
            if (result != ValidationResult.Success)
            {
                aFailedChecks.Add(result);
            }
        }

        /// <summary>
        /// Runs every validator in the order given and collects all failures instead of stopping at
        /// the first one.
        /// </summary>
        public static void Validate(T aOwner, ValidationContext aValidationContext, IEnumerable<ChildValidator<T>> aValidators, IList<ValidationResult> aFailedChecks)
        {
            foreach (var item in aValidators)
            {
                item.Validate(aOwner, aValidationContext, aFailedChecks);
            }
        }

        public Func<ValidationContext, bool> isApplicable { get; protected set; }

        public Func<T, ValidationContext, bool> isValid { get; protected set; }

        public string ErrorMessage { get; set; }
    }

}
