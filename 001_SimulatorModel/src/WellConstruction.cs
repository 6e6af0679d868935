/*
 * Two Entity Framework entities of a well construction, an annular gap and a drill string section,
 * each tied to its owning WellConstruction through an EFOwnership helper made in its constructor.
 * Stored raw values sit in underscore-prefixed properties, and their unmapped twins pass them
 * through GetMeasured and SetMeasured with a fixed code per quantity. Each ReadHydraulic takes the
 * simulation's per-depth records that lie strictly inside the section and adds one boundary record
 * at the top and one at the bottom. It then walks them in depth order, summing pressure loss and
 * keeping minimum critical values, maximum mud velocity and a combined flow type in Hydraulics.
 */
using CalcLibrary;
using CalcLibrary.Hydraulic;
using CalcLibrary.WellDesign;
using EFCore;
using MathNet.Numerics.LinearAlgebra;
using SimulatorModel.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace SimulatorModel
{
    [DisplayNameRes(nameof(Resources.Annulus))]
    public class AnnularSection : CustomEFObject, IValidatableObject
    {
        public AnnularSection()
        {
            // Built first because WellConstructionId, WellConstruction and everything that reads
            // WellConstruction go through this helper, which also ties the entity to the owner's
            // AnnularSections collection.
            _WellConstruction = new EFOwnership<WellConstruction, AnnularSection>(this, ownerProperty, t => t.AnnularSections);
            Hydraulics = new ComplexHydraulicsData();
        }

        #region Ownership

        [NotMapped]
        public EFOwnership<WellConstruction, AnnularSection> _WellConstruction { get; private set; }
        /// <summary>
        /// Shared by all instances, this expression names the navigation property that the
        /// ownership helper keeps in step with OwnerId.
        /// </summary>
        static System.Linq.Expressions.Expression<Func<AnnularSection, WellConstruction>> ownerProperty = t => t.WellConstruction;

        public long? WellConstructionId
        {
            get { return _WellConstruction.OwnerId; }
            set { _WellConstruction.OwnerId = value; }
        }

        public WellConstruction WellConstruction
        {
            get { return _WellConstruction.Owner; }
            set { _WellConstruction.Owner = value; }
        }

        #endregion Ownership

        #region OD

        /// <summary>
        /// The raw value is the mapped column; OD below is unmapped and only wraps it through
        /// GetMeasured and SetMeasured.
        /// </summary>
        [Browsable(false)]
        public double _OD { get; set; }

        [NotMapped]
        public double OD
        {
            get { return GetMeasured(() => _OD, 7000L); }
            set { SetMeasured(OD, value, v => _OD = v, 7000L); }
        }

        #endregion OD

        #region ID

        [Browsable(false)]
        public double _ID { get; set; }

        [NotMapped]
        public double ID
        {
            get { return GetMeasured(() => _ID, 7000L); }
            set { SetMeasured(ID, value, v => _ID = v, 7000L); }
        }

        #endregion ID

        #region Top

        [Browsable(false)]
        public double _Top { get; set; }

        [NotMapped]
        public double Top
        {
            get { return GetMeasured(() => _Top, 1000L); }
            set { SetMeasured(Top, value, v => _Top = v, 1000L); }
        }

        #endregion Top

        #region Bottom

        [Browsable(false)]
        public double _Bottom { get; set; }

        [NotMapped]
        public double Bottom
        {
            get { return GetMeasured(() => _Bottom, 1000L); }
            set { SetMeasured(Bottom, value, v => _Bottom = v, 1000L); }
        }

        #endregion Bottom

        #region TopTVD

        [Browsable(false)]
        public double _TopTVD
        {
            get
            {
                // Converts the raw measured depth _Top to true vertical depth through the wellbore
                // and falls back to _Top when there is no interval or wellbore; WellConstruction
                // and its SimulationProcess must not be null here.
                if (WellConstruction.SimulationProcess.Interval != null && WellConstruction.SimulationProcess.Interval.Wellbore != null)
                    return WellConstruction.SimulationProcess.Interval.Wellbore.GetTVD(_Top);
                return _Top;
            }
        }

        [NotMapped]
        public double TopTVD
        {
            get { return GetMeasured(() => _TopTVD, 1000L); }
        }

        #endregion TopTVD

        #region BottomTVD

        /// <summary>
        /// Unlike _TopTVD, this value is stored rather than computed from _Bottom.
        /// </summary>
        [Browsable(false)]
        public double _BottomTVD { get; set; }

        [NotMapped]
        public double BottomTVD
        {
            get { return GetMeasured(() => _BottomTVD, 1000L); }
            set { SetMeasured(BottomTVD, value, v => _BottomTVD = v, 1000L); }
        }

        #endregion BottomTVD

        #region Length

        /// <summary>
        /// Worked from raw depths, so it comes out negative if _Bottom lies above _Top.
        /// </summary>
        [Browsable(false)]
        public double _Length => _Bottom - _Top;

        [NotMapped]
        public double Length
        {
            get { return GetMeasured(() => _Length, 1000L); }
        }

        #endregion Length

        #region Volume

        /// <summary>
        /// Raw diameters are divided by 1000 before the cylinder formula, for example an _OD of
        /// 215.9 becomes 0.2159, with the raw depth span as length.
        /// </summary>
        [Browsable(false)]
        public double _Volume => CalcLibrary.Volume.Cilinder(_OD / 1000, _ID / 1000, _Bottom - _Top);

        [NotMapped]
        public double Volume
        {
            get { return GetMeasured(() => _Volume, 5000L); }
        }

        #endregion Volume

        #region ECD

        [Browsable(false)]
        public double _ECD { get; set; }

        /// <summary>
        /// Read-only here; the value can only come in through _ECD.
        /// </summary>
        [NotMapped]
        public double ECD
        {
            get { return GetMeasured(() => _ECD, 12000L); }
        }

        #endregion ECD

        #region Description

        [Browsable(false)]
        public string _Description { get; set; }

        [NotMapped]
        public string Description
        {
            get { return _Description; }
            set { SetValue(Description, value, v => _Description = v); }
        }

        #endregion Description

        #region Hydraulic

        public ComplexHydraulicsData Hydraulics { get; private set; }

        /// <summary>
        /// Nothing here resets Hydraulics, which is made once in the constructor, so each call adds
        /// its pressure loss onto the previous totals and folds its values into the earlier
        /// minimums and maximums.
        /// </summary>
        public void ReadHydraulic(SimulationProcess aSP)
        {
            // The bounds are strict so that records lying exactly on _Top or _Bottom are left out;
            // the boundary records built below stand in for them.
            var lContent = aSP.DataByDepth.Where(t => t._MD > _Top && t._MD < _Bottom).ToList();
            var lFirst = new DepthData();
            lFirst.SimulationProcess = aSP;
            lFirst._MD = _Top;
            // At or below the shoe the hole diameter is widened by the washout multiplier and
            // rounded to one decimal, for example 215.9 × 1.1 = 237.49 becomes 237.5; above the
            // shoe the raw OD is used.
            if (lFirst._MD >= WellConstruction._ShoeMD)
            {
                WashoutFactorController lWFC = new WashoutFactorController(aSP, lFirst._MD);
                aSP.HandleError(lWFC, true);
                lFirst._HoleDiameter = Math.Round(_OD * lWFC.BitSizeMultiplier, 1);
            }
            else
                lFirst._HoleDiameter = _OD;
            // The inner wall of the annulus is the outer diameter of the pipe inside it.
            lFirst._PipeOD = _ID;

            var lSecond = lContent.FirstOrDefault();
            // No record falls inside the section, so the state is copied from the last record at
            // or above _Top and recomputed for this section's geometry; DataByDepth must hold such
            // a record, or lSecond is null and the next line throws.
            if (lSecond == null)
            {
                lSecond = aSP.DataByDepth.LastOrDefault(t => t._MD <= _Top);
                lFirst.InsideAnnulas.ReadFrom(lSecond.InsideAnnulas);
                lFirst.InsideAnnulas.mudInside = lSecond.InsideAnnulas.mudInside;

                if (lFirst._HoleDiameter <= lFirst._PipeID)
                    aSP.CurrentActivity.UpdateHoleCleaning(lFirst, aSP);


                // The pipe section is found at the annulus midpoint, for example Top 1000 and
                // Bottom 1100 give 1050, using strict bounds, so a pipe boundary exactly at the
                // midpoint matches nothing and lSec is passed on as null.
                double lcenter = (_Top + _Bottom) / 2;
                var lSec = WellConstruction.PipeSections.FirstOrDefault(t => t._Top < lcenter && t._Bottom > lcenter);
                // For this pipe type the effective pipe OD is cut by 10 percent before the annulus
                // hydraulics are recomputed.
                if (lSec != null && lSec.Pipe.PipeType._SystemId == 9000)
                    lFirst._PipeOD *= 0.9;

                aSP.CurrentActivity.UpdateAnnulusHydraulic(lSec, lFirst.InsideAnnulas, _Length, aSP.HCOptions);



            }
            else
                lFirst.InsideAnnulas.Read(lSecond.InsideAnnulas);
            // Putting the top record first makes the walk below start exactly at _Top.
            lContent.Insert(0, lFirst);

            // The bottom record copies the state of the last record in the list, so the final
            // stretch down to _Bottom uses that record's gradient.
            var lDepth = new DepthData();
            lDepth._MD = _Bottom;
            lDepth._HoleDiameter = _OD;
            lDepth._PipeID = _ID;
            lDepth.InsideAnnulas.Read(lContent.LastOrDefault().InsideAnnulas);
            lContent.Add(lDepth);

            // Each record's gradient is multiplied by the distance from the record before it. For
            // Top 1000, records at 1030 and 1060 and Bottom 1100, the spans are 0, 30, 30 and 40,
            // adding up to the section length. The top record adds no pressure loss but still
            // counts for the minimums.
            var lPos = _Top;
            foreach (var item in lContent)
            {
                var lLen = item._MD - lPos;
                Hydraulics._PressureLoss += lLen * item.InsideAnnulas._PLGradient;
                // Zero means "not set yet", so a record whose critical value is zero gets replaced
                // by the next record's value instead of being kept as the minimum.
                Hydraulics._CriticalFlowRate = Hydraulics._CriticalFlowRate == 0 ? item.InsideAnnulas._CriticalFlowRate : Math.Min(Hydraulics._CriticalFlowRate, item.InsideAnnulas._CriticalFlowRate);
                Hydraulics._CriticalVelocity = Hydraulics._CriticalVelocity == 0 ? item.InsideAnnulas._CriticalVelocity : Math.Min(Hydraulics._CriticalVelocity, item.InsideAnnulas._CriticalVelocity);
                Hydraulics._MudVelocity = Math.Max(Hydraulics._MudVelocity, item.InsideAnnulas._MudVelocity);
                // The first known flow type is kept, and any later record with a different type
                // turns the result to Mixed, which then stays.
                if (Hydraulics._FlowType == FlowType.Unknown)
                    Hydraulics._FlowType = item.InsideAnnulas._FlowType;
                else if (Hydraulics._FlowType != item.InsideAnnulas._FlowType)
                    Hydraulics._FlowType = FlowType.Mixed;

                lPos = item._MD;
            }
        }

        #endregion Hydraulic

        #region IValidatableObject

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // Flags any section whose OD is not larger than its ID, unless the validation is being
            // done by context.
            if (!ValidatingByContext && _OD <= _ID)
                yield return new ValidationResult(Resources.PipeODLessThanHoleDiameter);
        }

        #endregion IValidatableObject
    }

    [DisplayNameRes(nameof(Resources.DrillStringSection))]
    public class WCPipeSection : PipeSection, IWCDetail
    {
        public WCPipeSection()
        {
            // The same ownership wiring as the annulus, here tied to the owner's PipeSections
            // collection.
            _WellConstruction = new EFOwnership<WellConstruction, WCPipeSection>(this, ownerProperty, t => t.PipeSections);
            Hydraulics = new ComplexHydraulicsData();
        }


        #region Ownership

        [Browsable(false)]
        public EFOwnership<WellConstruction, WCPipeSection> _WellConstruction { get; private set; }
        static System.Linq.Expressions.Expression<Func<WCPipeSection, WellConstruction>> ownerProperty = t => t.WellConstruction;


        [Browsable(false)]
        public long? WellConstructionId
        {
            get { return _WellConstruction.OwnerId; }
            set { _WellConstruction.OwnerId = value; }
        }

        [DisplayNameRes(nameof(Resources.WellConstruction))]
        public WellConstruction WellConstruction
        {
            get { return _WellConstruction.Owner; }
            set { _WellConstruction.Owner = value; }
        }

        #endregion Ownership

        #region Top

        /// <summary>
        /// The top depth is stored here because the base _Top is read-only and overridden to return
        /// it.
        /// </summary>
        [Browsable(false)]
        public double _InternalTop { get; set; }

        [Browsable(false)]
        public override double _Top => _InternalTop;

        #endregion Top

        #region Position

        public override int Position
        {
            get { return _Position; }
            set
            {
                // The setter never writes _Position itself; the owner's
                // PipeSections.ChangePosition decides the new order, so WellConstruction must be
                // set.
                WellConstruction.PipeSections.ChangePosition(this, value);
            }
        }

        #endregion Position

        #region Hydraulic

        /// <summary>
        /// Works like the annulus version but uses the InsidePipe state and the pipe bore, with no
        /// washout step or midpoint pipe lookup.
        /// </summary>
        public void ReadHydraulic(SimulationProcess aSP)
        {
            var lContent = aSP.DataByDepth.Where(t => t._MD > _Top && t._MD < _Bottom).ToList();
            var lFirst = new DepthData();
            lFirst._MD = _Top;
            lFirst._PipeID = Pipe._ID;
            var lSecond = lContent.FirstOrDefault();
            if (lSecond == null)
            {
                lSecond = aSP.DataByDepth.LastOrDefault(t => t._MD <= _Top);
                lFirst.InsidePipe.ReadFrom(lSecond.InsidePipe);
                lFirst.InsidePipe.mudInside = lSecond.InsidePipe.mudInside;
                // The copied state is recomputed for this section's own pipe and length.
                aSP.CurrentActivity.UpdatePipeHydraulic(this, lFirst.InsidePipe, _Length, aSP.HCOptions);
            }
            else
                lFirst.InsidePipe.Read(lSecond.InsidePipe);
            lContent.Insert(0, lFirst);

            var lDepth = new DepthData();
            lDepth._MD = _Bottom;
            lDepth._PipeID = Pipe._ID;
            lDepth.InsidePipe.ReadFrom(lContent.LastOrDefault().InsidePipe);
            lContent.Add(lDepth);

            // If a specification item supplies custom hydraulic data, it fills Hydraulics from the
            // bottom record's state and the depth walk is skipped entirely.
            var lCurv = Pipe.Specification.FirstOrDefault(t => t is ICustomHydraulicData);
            if (lCurv != null)
                (lCurv as ICustomHydraulicData).AddData(lContent.LastOrDefault().InsidePipe._LMW, lContent.LastOrDefault().InsidePipe, aSP, Hydraulics);
            else
            {
                var lPos = _Top;
                foreach (var item in lContent)
                {
                    var lLen = item._MD - lPos;
                    Hydraulics._PressureLoss += lLen * item.InsidePipe._PLGradient;
                    Hydraulics._CriticalFlowRate = Hydraulics._CriticalFlowRate == 0 ? item.InsidePipe._CriticalFlowRate : Math.Min(Hydraulics._CriticalFlowRate, item.InsidePipe._CriticalFlowRate);
                    Hydraulics._CriticalVelocity = Hydraulics._CriticalVelocity == 0 ? item.InsidePipe._CriticalVelocity : Math.Min(Hydraulics._CriticalVelocity, item.InsidePipe._CriticalVelocity);
                    Hydraulics._MudVelocity = Math.Max(Hydraulics._MudVelocity, item.InsidePipe._MudVelocity);
                    if (Hydraulics._FlowType == FlowType.Unknown)
                        Hydraulics._FlowType = item.InsidePipe._FlowType;
                    else if (Hydraulics._FlowType != item.InsidePipe._FlowType)
                        Hydraulics._FlowType = FlowType.Mixed;

                    lPos = item._MD;
                }
            }


        }

        #endregion Hydraulic

        #region IWCDetail

        /// <summary>
        /// The explicit interface members expose raw depths and raw pipe diameters, not measured
        /// values.
        /// </summary>
        double IWCDetail.Top => _Top;
        double IWCDetail.Bottom => _Bottom;
        double IWCDetail.ID => _Pipe._ID;
        double IWCDetail.OD => _Pipe._OD;
        WCDetailType IWCDetail.DetailType => WCDetailType.Pipe;

        #endregion IWCDetail

        #region Hydraulic

        /// <summary>
        /// This object is made once in the constructor, and ReadHydraulic adds to it on every call.
        /// </summary>
        [DisplayNameRes(nameof(Resources.Hydraulics))]
        public ComplexHydraulicsData Hydraulics { get; private set; }

        #endregion Hydraulic
    }
}
