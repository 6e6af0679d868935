/*
 * Stores the outcome of one simulation run, keyed by hole depth, mud weight, ROP, flow rate and
 * RPM. BaseResult keeps the stored inputs and gives converted views through GetMeasured with fixed
 * domain ids. CustomResult attaches each result to an IntervalDrillingMap through its _Results
 * list. SuccessfulCalc adds bottom ECD, standpipe pressure and cuttings maxima; FailedCalc adds
 * the description of the latest critical error. ReadData fills a result from a SimulationProcess
 * whose current activity is an OptDrilling, and each override calls the base version first.
 */
using EFCore;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using CalcLibrary;
using System.Linq.Expressions;

namespace SimulatorModel
{
    /// <summary>
    /// Ownership is abstract, so each concrete branch decides which owner list holds it.
    /// </summary>
    public abstract class BaseResult : CustomEFObject
    {
        #region ForeignKeys
        [Browsable(false)]
        public abstract long? OwnerId { get; set; }
        [Browsable(false)]
        public abstract IntervalDrillingMap Owner { get; set; }
        #endregion

        #region Parameters
        [Browsable(false)]
        public double _HoleDepth { get; set; }
        [DisplayNameRes(typeof(Properties.Resources), "HoleDepth")]
        [NotMapped]
        public double HoleDepth
        {
            get
            {

                // HoleDepth is read-only; the conversion reads _HoleDepth through a lambda.
                return GetMeasured(() => _HoleDepth, SimulatorContext.DomainIds.DepthAndLength);
            }
        }
        [Browsable(false)]
        public double _MudWeight { get; set; }
        [DisplayNameRes(typeof(Properties.Resources), "MudWeight")]
        [NotMapped]
        public double MudWeight
        {
            get
            {

                return GetMeasured(() => _MudWeight, SimulatorContext.DomainIds.Density);
            }
        }
        [Browsable(false)]
        public double _ROP { get; set; }
        [DisplayNameRes(typeof(Properties.Resources), "ROP")]
        [NotMapped]
        public double ROP
        {
            get
            {
                return GetMeasured(() => _ROP, SimulatorContext.DomainIds.ROP);
            }        }
        [Browsable(false)]
        public double _FlowRate { get; set; }
        [DisplayNameRes(typeof(Properties.Resources), "FlowRate")]
        [NotMapped]
        public double FlowRate
        {
            get
            {
                return GetMeasured(() => _FlowRate, SimulatorContext.DomainIds.FlowRate);
            }
        }

        [Browsable(false)]
        public double _RPM { get; set; }
        [DisplayNameRes(typeof(Properties.Resources), "RPM")]
        [NotMapped]
        public double RPM
        {
            get
            {

                // RPM is returned as stored, without unit conversion.
                return _RPM;
            }
        }

        #endregion

        /// <summary>
        /// Needs at least one initial fluid, and the current activity must be an OptDrilling whose
        /// depth and settings are copied.
        /// </summary>
        internal virtual void ReadData(SimulationProcess dataSource)
        {
            _MudWeight = dataSource.InitialFluids.FirstOrDefault().Fluid._MudWeight;
            var opt = dataSource.CurrentActivity as OptDrilling;
            _HoleDepth = opt._Depth;
            _ROP = opt._ROP;
            _FlowRate = opt._FlowRate;
            _RPM = opt._RPM;
        }
        /// <summary>
        /// When source is true it returns the stored value, otherwise the converted one. RPM is the
        /// same either way, and any kind not listed returns 0.
        /// </summary>
        public double GetValue(VPType parameter, bool source)
        {
            switch (parameter)
            {              
                   case VPType.FlowRate:
                    return source ? _FlowRate : FlowRate;                  
                case VPType.MudWeight:
                    return source ? _MudWeight : MudWeight;
                case VPType.ROP:
                    return source ? _ROP : ROP;
                case VPType.RPM:
                    return RPM;
            }
            return 0;
        }
    }

    public class CustomResult : BaseResult
    {

        /// <summary>
        /// Both successful and failed results go into the owner's one _Results list.
        /// </summary>
        public CustomResult()
        {
            _Owner = new EFOwnership<IntervalDrillingMap, CustomResult>(
                 this,
                 CustomResult.ownerProperty,
                 CustomResult.childsListProperty);
        }

        #region ForeignKeys
        [Browsable(false)]
        [NotMapped]
        public EFOwnership<IntervalDrillingMap, CustomResult> _Owner { get; set; }
        protected static Expression<System.Func<CustomResult, IntervalDrillingMap>> ownerProperty = t => t.Owner;
        [Browsable(false)]
        public override long? OwnerId
        {
            get
            { return _Owner.OwnerId; }
            set
            { _Owner.OwnerId = value; }
        }
        [Browsable(false)]
        public override IntervalDrillingMap Owner
        {
            get
            { return _Owner.Owner; }
            set
            { _Owner.Owner = value; }
        }
        private static System.Func<IntervalDrillingMap, System.Collections.Generic.IList<CustomResult>> childsListProperty = (IntervalDrillingMap t) => t._Results;

        #endregion
    }

    public class SuccessfulCalc : CustomResult
    {

        public SuccessfulCalc() : base()
        {
        }

        #region Results

        [Browsable(false)]
        public double _ECDatBottom { get; set; }
        [DisplayNameRes(typeof(Properties.Resources), "ECDatBottom")]
        [NotMapped]
        public double ECDatBottom
        {
            get
            {

                return GetMeasured(() => _ECDatBottom, SimulatorContext.DomainIds.Density);
            }
        }

        [Browsable(false)]
        public double _SPP { get; set; }
        [DisplayNameRes(typeof(Properties.Resources), "StandpipePressure")]
        [NotMapped]
        public double SPP
        {
            get
            {

                return GetMeasured(() => _SPP, SimulatorContext.DomainIds.Pressure);
            }
        }

        [Browsable(false)]
        public double _CuttingsConcentration { get; set; }
        [DisplayNameRes(typeof(Properties.Resources), "CuttingsConcentration")]
        [NotMapped]
        public double CuttingsConcentration
        {
            get
            {
                return GetMeasured(() => _CuttingsConcentration, SimulatorContext.DomainIds.SolidsConcentration);
            }
        }

        [Browsable(false)]
        public double _CuttingsBedHeight { get; set; }
        [DisplayNameRes(typeof(Properties.Resources), "CuttingsBedHeight")]
        [NotMapped]
        public double CuttingsBedHeight
        {
            get
            {
                return GetMeasured(() => _CuttingsBedHeight, SimulatorContext.DomainIds.HoleSize);
            }
        }

        /// <summary>
        /// A missing bottom ECD is stored as 0. Bed height and cuttings concentration are maxima
        /// over all depth rows; for example, bed heights 0.02 and 0.05 give 0.05. With no rows,
        /// both fields keep their previous values.
        /// </summary>
        internal override void ReadData(SimulationProcess dataSource)
        {
            base.ReadData(dataSource);

            _ECDatBottom = dataSource.DensitiesAtBottom._ECD.GetValueOrDefault();
            _SPP = dataSource.HydraulicsSummary._StandPipePressure;

            if (dataSource.DataByDepth.Count > 0)
            {
                _CuttingsBedHeight = dataSource.DataByDepth.Max(t => t._TotalBedHeight);
                _CuttingsConcentration = dataSource.DataByDepth.Max(t => t.InsideAnnulas._CuttingsVolume);
            }
            
        }

        #endregion

        #region DataVSMD Information

        /// <summary>
        /// The lookup needs a DataVsHoleDepth record whose MD is exactly equal to _HoleDepth. It
        /// returns null if there is no owner, no list or no such record.
        /// </summary>
        [NotMapped]
        public Range ECDRange
        {
            get
            {
                var DATVHD = Owner?.DataVsHoleDepth?.FirstOrDefault(t => t._MD == _HoleDepth);
                if (DATVHD != null)
                {
                    return new Range
                    {
                        _Min = DATVHD._OWMin,
                        _Max = DATVHD._OWMax,
                        domainId = 12000
                    };
                }
                return null;
            }
        }
        /// <summary>
        /// Uses the same exact-depth lookup as ECDRange, but the range runs from pore to fracture
        /// equivalent density.
        /// </summary>
        [NotMapped]
        public Range PoreFractureEqDensity
        {
            get
            {
                var DATVHD = Owner?.DataVsHoleDepth?.FirstOrDefault(t => t._MD == _HoleDepth);
                if (DATVHD != null)
                {
                    return new Range
                    {
                        _Min = DATVHD._PoreEqDensity,
                        _Max = DATVHD._FractureEqDensity,
                        domainId = 12000
                    };
                }
                return null;
            }
        }

        #endregion        
    }

    public class FailedCalc : CustomResult
    {
        #region Message

        [Browsable(false)]
        public string _Message { get; set; }

        [NotMapped]
        public string Message
        {
            get
            {
                return _Message;
            }
            // The setter goes through SetValue with the current Message, like the other editable
            // fields.
            set
            {
                SetValue(Message, value, v => _Message = v);
            }
        }

        /// <summary>
        /// Takes the most recent critical error, so Errors must contain at least one entry with
        /// SEType.Critical.
        /// </summary>
        internal override void ReadData(SimulationProcess dataSource)
        {
            base.ReadData(dataSource);
            var err = dataSource.Errors.
                LastOrDefault(t => t.ErrorType == SEType.Critical);
            _Message = err._Description;
        }

        #endregion

        public FailedCalc() : base()
        {
        }


    }
}
