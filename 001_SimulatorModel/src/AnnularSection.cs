/*
 * Models one annular stretch of a well construction between a top and a bottom measured depth,
 * bounded by an outer and an inner diameter, and owned by a WellConstruction through EFOwnership.
 * Raw values live in underscore-prefixed properties, and the unmapped public properties pass them
 * through GetMeasured and SetMeasured with a measurement domain. ReadHydraulic gathers the
 * simulation's depth samples inside the section and adds boundary samples at both ends. It then
 * folds them into Hydraulics as total pressure loss, minimum critical flow rate and velocity,
 * maximum mud velocity and a combined flow type. Validate rejects a section whose outer diameter
 * does not exceed its inner one.
 */
using CalcLibrary;
using CalcLibrary.Hydraulic;
using CalcLibrary.WellDesign;
using EFCore;
using SimulatorModel.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;

namespace SimulatorModel
{
    [DisplayNameRes(typeof(Resources), "Annulus")]

    public class AnnularSection : CustomEFObject, IValidatableObject
    {
        public AnnularSection()
        {
            // The owner link uses the static ownerProperty expression and the owner's
            // AnnularSections collection, and WellConstructionId and WellConstruction both read
            // and write through it.
            _WellConstruction = new EFOwnership<WellConstruction, AnnularSection>(this, ownerProperty, t => t.AnnularSections);
            Hydraulics = new ComplexHydraulicsData();
        }

        [NotMapped]
        public EFOwnership<WellConstruction, AnnularSection> _WellConstruction { get; private set; }

        public long? WellConstructionId { get { return _WellConstruction.OwnerId; } set { _WellConstruction.OwnerId = value; } }

        public WellConstruction WellConstruction { get { return _WellConstruction.Owner; } set { _WellConstruction.Owner = value; } }

        [Browsable(false)]
        public double _OD { get; set; }
        [NotMapped]
        public double OD { get { return GetMeasured(() => _OD, SimulatorContext.DomainIds.HoleSize); } set { SetMeasured(OD, value, v => _OD = v, SimulatorContext.DomainIds.HoleSize); } }

        [Browsable(false)]
        public double _ID { get; set; }
        [NotMapped]
        public double ID { get { return GetMeasured(() => _ID, SimulatorContext.DomainIds.HoleSize); } set { SetMeasured(ID, value, v => _ID = v, SimulatorContext.DomainIds.HoleSize); } }

        [Browsable(false)]
        public double _Top { get; set; }
        [NotMapped]
        public double Top { get { return GetMeasured(() => _Top, SimulatorContext.DomainIds.DepthAndLength); } set { SetMeasured(Top, value, v => _Top = v, SimulatorContext.DomainIds.DepthAndLength); } }

        [Browsable(false)]
        public double _Bottom { get; set; }
        [NotMapped]
        public double Bottom { get { return GetMeasured(() => _Bottom, SimulatorContext.DomainIds.DepthAndLength); } set { SetMeasured(Bottom, value, v => _Bottom = v, SimulatorContext.DomainIds.DepthAndLength); } }

        /// <summary>
        /// Top TVD is computed from the interval's wellbore, not stored, and falls back to the
        /// measured top when the interval or wellbore is null, while bottom TVD is a stored value.
        /// </summary>
        [Browsable(false)]
        public double _TopTVD { get { return WellConstruction.SimulationProcess.Interval?.Wellbore?.GetTVD(_Top) ?? _Top; } }
        [NotMapped]
        public double TopTVD { get { return GetMeasured(() => _TopTVD, SimulatorContext.DomainIds.DepthAndLength); } }

        [Browsable(false)]
        public double _BottomTVD { get; set; }
        [NotMapped]
        public double BottomTVD { get { return GetMeasured(() => _BottomTVD, SimulatorContext.DomainIds.DepthAndLength); } set { SetMeasured(BottomTVD, value, v => _BottomTVD = v, SimulatorContext.DomainIds.DepthAndLength); } }

        [Browsable(false)]
        public double _Length { get { return _Bottom - _Top; } }
        [NotMapped]
        public double Length { get { return GetMeasured(() => _Length, SimulatorContext.DomainIds.DepthAndLength); } }

        [Browsable(false)]
        public double _Volume { get { return CalcLibrary.Volume.Cilinder(_OD / 1000.0, _ID / 1000.0, _Bottom - _Top); } }
        [NotMapped]
        public double Volume { get { return GetMeasured(() => _Volume, SimulatorContext.DomainIds.Volume); } }

        [Browsable(false)]
        public double _ECD { get; set; }

        [NotMapped]
        public double ECD { get { return GetMeasured(() => _ECD, SimulatorContext.DomainIds.Density); } }

        [Browsable(false)]
        public string _Description { get; set; }
        /// <summary>
        /// Hides the inherited Description, keeps the text in _Description and routes writes
        /// through SetValue.
        /// </summary>
        [NotMapped]
        public new string Description
        {
            get { return _Description; }
            set { SetValue(Description, value, v => _Description = v); }
        }

        public ComplexHydraulicsData Hydraulics { get; private set; }

        public void ReadHydraulic(SimulationProcess aSP)
        {
            // Only samples strictly inside the section are taken, because boundary samples are
            // built for both ends below.
            var vDataByDepth = aSP.DataByDepth.Where(t => t._MD > _Top && t._MD < _Bottom).ToList();

            DepthData vData = new DepthData();
            vData.SimulationProcess = aSP;
            vData._MD = _Top;
            // At or below the shoe depth the outer diameter is scaled by the washout controller's
            // bit-size multiplier and rounded to one decimal, e.g. 215.9 times 1.1 gives 237.49,
            // stored as 237.5.
            if (vData._MD >= this.WellConstruction._ShoeMD)
            {
                WashoutFactorController vWFController = new WashoutFactorController(aSP, vData._MD);
                SimulationError.HandleError(aSP, vWFController, true);
                vData._HoleDiameter = Math.Round(_OD * vWFController.BitSizeMultiplier, 1);
            }
            else
            {
                vData._HoleDiameter = _OD;
            }
            vData._PipeOD = _ID;
            var vBeginData = vDataByDepth.FirstOrDefault();
            // With no sample inside the section, state is copied from the last sample at or above
            // the top and the annulus hydraulics are recomputed over the whole section length;
            // otherwise the first interior sample supplies the starting state.
            if (vBeginData == null)
            {
                vBeginData = aSP.DataByDepth.LastOrDefault(t => t._MD <= _Top);
                vData.InsideAnnulas.ReadFrom(vBeginData.InsideAnnulas);
                vData.InsideAnnulas.mudInside = vBeginData.InsideAnnulas.mudInside;
                if (vData._HoleDiameter <= vData._PipeID)
                    aSP.CurrentActivity.UpdateHoleCleaning(vData, aSP);
                var vCenter = (_Top + _Bottom) / 2.0;
                // The pipe section spanning the midpoint is the one passed to the annulus update,
                // and for a pipe type with system id 9000 the pipe OD on the top sample is reduced
                // by 10%.
                var vPipeSection = this.WellConstruction.PipeSections.FirstOrDefault(t => t._Top < vCenter && t._Bottom > vCenter);
                if (vPipeSection != null && vPipeSection.Pipe.PipeType._SystemId == 9000L)
                    vData._PipeOD *= 0.9;
                aSP.CurrentActivity.UpdateAnnulusHydraulic(vPipeSection, vData.InsideAnnulas, _Length, aSP.HCOptions);
            }
            else
            {
                vData.InsideAnnulas.Read(vBeginData.InsideAnnulas);
            }

            // The top sample goes first so the integration loop starts exactly at _Top.
            vDataByDepth.Insert(0, vData);

            // The bottom sample copies the deepest sample's annulus state, so the last stretch
            // down to _Bottom uses that gradient.
            vData = new DepthData();
            vData._MD = _Bottom;
            vData._HoleDiameter = _OD;
            vData._PipeID = _ID;
            vData.InsideAnnulas.Read(vDataByDepth.LastOrDefault().InsideAnnulas);
            vDataByDepth.Add(vData);

            // Each sample's gradient covers the distance from the previous sample, so the top
            // sample adds zero; e.g. top 1000, samples at 1200 and 1500, bottom 2000 give
            // stretches 0, 200, 300 and 500, summing to the length. Results add onto whatever
            // Hydraulics already holds, and the constructor supplies a fresh instance.
            double vLow = _Top;
            foreach (var vSequnce in vDataByDepth)
            {
                var vInterval = vSequnce._MD - vLow;

                Hydraulics._PressureLoss += vInterval * vSequnce.InsideAnnulas._PLGradient;
                // Zero means not yet set, so the first nonzero value is taken and later samples
                // keep the minimum.
                Hydraulics._CriticalFlowRate = Hydraulics._CriticalFlowRate == 0 ?
                    vSequnce.InsideAnnulas._CriticalFlowRate :
                    Math.Min(Hydraulics._CriticalFlowRate, vSequnce.InsideAnnulas._CriticalFlowRate);
                Hydraulics._CriticalVelocity = Hydraulics._CriticalVelocity == 0 ?
                    vSequnce.InsideAnnulas._CriticalVelocity :
                    Math.Min(Hydraulics._CriticalVelocity, vSequnce.InsideAnnulas._CriticalVelocity);
                Hydraulics._MudVelocity = Math.Max(Hydraulics._MudVelocity, vSequnce.InsideAnnulas._MudVelocity);
                // Flow type takes the first sample's type and becomes Complicated as soon as any
                // later sample differs.
                if (Hydraulics._FlowType == FlowType.Undefined)
                    Hydraulics._FlowType = vSequnce.InsideAnnulas._FlowType;
                else if (Hydraulics._FlowType != vSequnce.InsideAnnulas._FlowType)
                    Hydraulics._FlowType = FlowType.Complicated;

                vLow = vSequnce._MD;
            }
        }

        /// <summary>
        /// Names the owner navigation property for EFOwnership in the constructor, and static
        /// initialization runs before any instance is built.
        /// </summary>
        private static Expression<Func<AnnularSection, WellConstruction>> ownerProperty = t => t.WellConstruction;
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // The check is skipped when ValidatingByContext is set; otherwise an outer diameter
            // equal to or below the inner one yields an error.
            if (!ValidatingByContext && _OD <= _ID)
                yield return new ValidationResult(Resources.PipeODLessThanHoleDiameter);
        }
    }
}
