/*
 * Represents one drill-string pipe section owned by a WellConstruction, with its top held in
 * _InternalTop and its position changed through the owner's PipeSections collection. ReadHydraulic
 * mirrors the annulus calculation for the pipe interior: it brackets the depth samples inside the
 * section with top and bottom samples. It then either hands the result to a custom hydraulic
 * specification on the pipe or accumulates pressure loss, critical values, mud velocity and flow
 * type into Hydraulics. The explicit IWCDetail members expose the raw top, bottom and pipe
 * diameters with the Pipe detail type.
 */
using CalcLibrary;
using CalcLibrary.Hydraulic;
using CalcLibrary.WellDesign;
using EFCore;
using SimulatorModel.Properties;
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;

namespace SimulatorModel
{
    [DisplayNameRes(typeof(Resources), "DrillStringSection")]
    public class WCPipeSection : PipeSection, IWCDetail
    {
        public WCPipeSection()
        {
            // Ownership is keyed by the static ownerProperty expression and the owner's
            // PipeSections collection, which WellConstructionId and WellConstruction read and
            // write through.
            _WellConstruction = new EFOwnership<WellConstruction, WCPipeSection>(this, ownerProperty, t => t.PipeSections);
            Hydraulics = new ComplexHydraulicsData();
        }

        [Browsable(false)]
        public EFOwnership<WellConstruction, WCPipeSection> _WellConstruction { get; private set; }

        [Browsable(false)]
        public long? WellConstructionId { get { return _WellConstruction.OwnerId; } set { _WellConstruction.OwnerId = value; } }

        [DisplayNameRes(typeof(Resources), "WellConstruction")]
        public WellConstruction WellConstruction { get { return _WellConstruction.Owner; } set { _WellConstruction.Owner = value; } }

        [Browsable(false)]
        public double _InternalTop { get; set; }

        /// <summary>
        /// _Top is read-only here and backed by _InternalTop, which is the value to set.
        /// </summary>
        [Browsable(false)]
        public override double _Top { get { return _InternalTop; } }

        /// <summary>
        /// Setting Position does not write _Position directly but asks the owner's PipeSections to
        /// reorder through ChangePosition, so WellConstruction must be set first.
        /// </summary>
        public override int Position { get { return _Position; } set { WellConstruction.PipeSections.ChangePosition(this, value); } }

        public void ReadHydraulic(SimulationProcess aSP)
        {
            var vDataByDepth = aSP.DataByDepth.Where(t => t._MD > _Top && t._MD < _Bottom).ToList();

            DepthData vData = new DepthData();
            vData._MD = _Top;
            vData._PipeID = Pipe._ID;
            var vBeginData = vDataByDepth.FirstOrDefault();
            // Without interior samples, pipe state is taken from the last sample at or above the
            // top and recomputed over the full section length with UpdatePipeHydraulic; otherwise
            // the first interior sample is copied.
            if (vBeginData == null)
            {
                vBeginData = aSP.DataByDepth.LastOrDefault(t => t._MD <= _Top);
                vData.InsidePipe.ReadFrom(vBeginData.InsidePipe);
                vData.InsidePipe.mudInside = vBeginData.InsidePipe.mudInside;
                aSP.CurrentActivity.UpdatePipeHydraulic(this, vData.InsidePipe, _Length, aSP.HCOptions);
            }
            else
            {
                vData.InsidePipe.Read(vBeginData.InsidePipe);
            }

            vDataByDepth.Insert(0, vData);

            vData = new DepthData();
            vData._MD = _Bottom;
            vData._PipeID = Pipe._ID;
            // The bottom sample copies the deepest sample's pipe state, so the last stretch to
            // _Bottom uses that gradient.
            vData.InsidePipe.ReadFrom(vDataByDepth.LastOrDefault().InsidePipe);
            vDataByDepth.Add(vData);

            // The first specification entry implementing ICustomHydraulicData, if any, fills
            // Hydraulics from the bottom sample's LMW and pipe state, and the default integration
            // is skipped.
            var vCustomHData = Pipe.Specification.FirstOrDefault(t => t is ICustomHydraulicData);
            if (vCustomHData != null)
            {
                (vCustomHData as ICustomHydraulicData).AddData(vDataByDepth.LastOrDefault().InsidePipe._LMW, vDataByDepth.LastOrDefault().InsidePipe, aSP, Hydraulics);
            }
            else
            {
                // Pressure loss sums each gradient times the distance from the previous sample,
                // starting at zero for the top sample; critical values keep the nonzero minimum,
                // and all results add onto existing Hydraulics values.
                double vLow = _Top;
                foreach (var vSequnce in vDataByDepth)
                {
                    var vInterval = vSequnce._MD - vLow;

                    Hydraulics._PressureLoss += vInterval * vSequnce.InsidePipe._PLGradient;
                    Hydraulics._CriticalFlowRate = Hydraulics._CriticalFlowRate == 0 ?
                        vSequnce.InsidePipe._CriticalFlowRate :
                        Math.Min(Hydraulics._CriticalFlowRate, vSequnce.InsidePipe._CriticalFlowRate);
                    Hydraulics._CriticalVelocity = Hydraulics._CriticalVelocity == 0 ?
                        vSequnce.InsidePipe._CriticalVelocity :
                        Math.Min(Hydraulics._CriticalVelocity, vSequnce.InsidePipe._CriticalVelocity);
                    Hydraulics._MudVelocity = Math.Max(Hydraulics._MudVelocity, vSequnce.InsidePipe._MudVelocity);
                    if (Hydraulics._FlowType == FlowType.Undefined)
                        Hydraulics._FlowType = vSequnce.InsidePipe._FlowType;
                    else if (Hydraulics._FlowType != vSequnce.InsidePipe._FlowType)
                        Hydraulics._FlowType = FlowType.Complicated;

                    vLow = vSequnce._MD;
                }
            }
        }

        private static Expression<Func<WCPipeSection, WellConstruction>> ownerProperty = t => t.WellConstruction;

        double IWCDetail.Top { get { return _Top; } }

        double IWCDetail.Bottom { get { return _Bottom; } }

        /// <summary>
        /// Diameters come from the raw pipe values, not from measured conversions.
        /// </summary>
        double IWCDetail.ID { get { return _Pipe._ID; } }

        double IWCDetail.OD { get { return _Pipe._OD; } }

        WCDetailType IWCDetail.DetailType { get { return WCDetailType.Pipe; } }

        [DisplayNameRes(typeof(Resources), "Hydraulics")]
        public ComplexHydraulicsData Hydraulics { get; private set; }
    }
}
