using System;
using System.Linq;

namespace SimulatorModel
{
    /// <summary>
    /// TFA validation controller
    /// </summary>
    public class TFAController : CustomDPDataController
    {
        #region Constructors

        /// <summary>
        /// Creates new instance
        /// </summary>
        /// <param name="aSimulationProcess">Checked simulation process</param>
        public TFAController(SimulationProcess aSimulationProcess)
            : base(aSimulationProcess)
        {
        }

        #endregion
        #region Properties

        /// <summary>
        /// Structural error code.
        /// </summary>
        public override int Code
        {
            get
            {
                return 108;
            }
        }

        /// <summary>
        /// Gets description of issue.
        /// </summary>
        public override string Description
        {
            get
            {
                // The message says the value must be greater than 0.
                return string.Format(Properties.Resources.ValueOfGTh_F2, Properties.Resources.TFA, 0);
            }
        }

        /// <summary>
        /// Gets type of error.
        /// </summary>
        public override SEType ErrorType
        {
            get
            {
                return SEType.Warning;
            }
        }
        
        /// <summary>
        /// Gets reference issue id for owner saver.
        /// </summary>
        public override string Id
        {
            get
            {
                return "TFA";
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Check is TFA more than zero.
        /// </summary>
        /// <returns>Result of audition</returns>
        public override bool Check()
        {
            // The check applies only to strings that are not casing and hold at least one section
            // whose pipe type has system id 9000; every other string passes.
            if (SimulationProcess.Column._ColumnType != ColumnType.CasingString && SimulationProcess.Column.Sections.Any(t=>t.Pipe.PipeType._SystemId == 9000))
                return SimulationProcess.Column.TFA > 0;
            return true;
        }

        #endregion
    }

    /// <summary>
    /// Controller for check correctness of PVT calculation data
    /// </summary>
	public class PVTDataController : CustomErrorController
	{
		#region Constructors
		/// <summary>
		/// Creates new instance
		/// </summary>
		/// <param name="aMudPortion">Mud portion thats PVT calculation data should be checked.</param>
		public PVTDataController(FluidProperties aMudPortion)
		{
			mudPortion = aMudPortion;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets definneted code of error.
		/// </summary>
		public override int Code
		{
			get
			{
				return 109;
			}
		}

		/// <summary>
		/// Gets id of Issue in sender. Is empty string by default.
		/// </summary>
		public override string Id
		{
			get
			{
				if (mudPortion is MudPortion)
					return (mudPortion as MudPortion).Position.ToString();
				else return mudPortion.Id.ToString();
			}
		}

		/// <summary>
		/// Gets description of issue.
		/// </summary>
		public override string Description
		{
			get
			{
				string Message = string.Format(Properties.Resources.FluidNotSupportPVTCalculations_F1, mudPortion.FluidType != null ? mudPortion.FluidType.Name : Properties.Resources.FluidTypeIsRequired);

				// The reason is added only when the details give mud data; otherwise only the base
				// message is shown.
				if (mudPortion.Details is CalcLibrary.PVT.IMudData)
				{
					string reason = Properties.Resources.ForUnidentifiedReason;

					// Oil is checked before brine, so when both lack factors only the oil reason
					// is reported.
					if (mudPortion.Details is CalcLibrary.PVT.IMudData && (mudPortion.Details as CalcLibrary.PVT.IMudData).OilVolumeFraction > 0
						&& (mudPortion.Details as CalcLibrary.PVT.IMudData).OilFactors == null)
					{
						// Assumes the details are MudDetails; other IMudData types would give a
						// null here.
						if ((mudPortion.Details as MudDetails)._BaseOil == null)
						{
							reason = Properties.Resources.OilBaseIsNotSpecified;
						}
						else
						{
							reason = string.Format(Properties.Resources.CompressibilityFactorsNotSpecifiedForOilBase_F1, (mudPortion.Details as MudDetails)._BaseOil.Name);
						}
					}
					else
						if (mudPortion.Details is CalcLibrary.PVT.IMudData && (mudPortion.Details as CalcLibrary.PVT.IMudData).BrineVolumeFraction > 0
						&& (mudPortion.Details as CalcLibrary.PVT.IMudData).BrineFactors == null)
					{
						if ((mudPortion.Details as MudDetails).Brine == null)
						{
							reason = Properties.Resources.WaterBrineNotSpecified;
						}
						else
						{
							reason = string.Format(Properties.Resources.CompressibilityFactorsNotSpecifiedForWaterBrine_F1, (mudPortion.Details as MudDetails).Brine.Name);
						}
					};

					Message = $"{Message}. {reason}";
				}
				return Message;
			}
		}

		/// <summary>
		/// Gets type of error.
		/// </summary>
		public override SEType ErrorType
		{
			get
			{
				return SEType.Warning;
			}
		}
		
		#endregion

		#region Methods

		/// <summary>
		/// Check correctness of PVT calculation data.
		/// </summary>
		/// <returns>Result of audit</returns>
		public override bool Check()
		{
			// Passes only for mud data in which every phase with a volume fraction above zero has
			// compressibility factors; phases with zero fraction need none.
			if (mudPortion.Details is CalcLibrary.PVT.IMudData
					&& ((mudPortion.Details as CalcLibrary.PVT.IMudData).OilVolumeFraction == 0 ||
						(mudPortion.Details as CalcLibrary.PVT.IMudData).OilFactors != null)
					&& ((mudPortion.Details as CalcLibrary.PVT.IMudData).BrineVolumeFraction == 0 ||
						(mudPortion.Details as CalcLibrary.PVT.IMudData).BrineFactors != null))
				return true;
			return false;
		}

		#endregion
		#region Attributes

		FluidProperties mudPortion;

		#endregion
	}

    /// <summary>
    /// Controller for check correctness of transport effeciency
    /// </summary>
    public class TransportEffeciencyController : CustomDPDataController
    {
        #region Constructors

        /// <summary>
        /// Creates new instance
        /// </summary>
        /// <param name="aSimulationProcess">Checked simulation process</param>
        public TransportEffeciencyController(SimulationProcess aSimulationProcess)
            : base(aSimulationProcess)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Structural error code.
        /// </summary>
        public override int Code
        {
            get
            {
                return 110;
            }
        }

        /// <summary>
        /// Gets description of issue.
        /// </summary>
        public override string Description
        {
            get
            {
                return Properties.Resources.TransportRatioGThZero;
            }
        }

        /// <summary>
        /// Gets type of error.
        /// </summary>
        public override SEType ErrorType
        {
            get
            {
                return SEType.Critical;
            }
        }

        /// <summary>
        /// Gets reference issue id for owner saver.
        /// </summary>
        public override string Id
        {
            get
            {
                return "TE";
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Check correctness of TE calculation data.
        /// </summary>
        /// <returns>Result of audit</returns>
        public override bool Check()
        {
            // Applies only during sample drilling; any depth row with settling but no positive
            // transport efficiency fails.
            if (SimulationProcess.CurrentActivity is SampleDrilling)
                return !SimulationProcess.DataByDepth.Any(t => t.InsideAnnulas.TransportEfficiency <= 0 && t.InsideAnnulas.SettlingVelocity > 0.0);
            return true;
        }

        #endregion
    }

    /// <summary>
    /// Controller for check correctness of cuttings volume
    /// </summary>
    public class CuttingsVolumeController : CustomDPDataController
    {
        #region Constructors

        /// <summary>
        /// Creates new instance
        /// </summary>
        /// <param name="aSimulationProcess">Checked simulation process</param>
        /// <param name="aCuttingsVolume">Value of CV</param>
		public CuttingsVolumeController(SimulationProcess aSimulationProcess, double aCuttingsVolume)
            : base(aSimulationProcess)
        {
            cuttingsVolume = aCuttingsVolume;
        }

        #endregion

        #region Attribute

        /// <summary>
        /// The limit given to the constructor; it is also shown in the message.
        /// </summary>
        double cuttingsVolume { get; set; }

        #endregion

        #region Properties

        /// <summary>
        /// Structural error code.
        /// </summary>
        public override int Code
        {
            get
            {
                return 111;
            }
        }

        /// <summary>
        /// Gets description of issue.
        /// </summary>
        public override string Description
        {
            get
            {
                return string.Format(Properties.Resources.CuttingsVolumeLTh_F1, cuttingsVolume);
            }
        }

        /// <summary>
        /// Gets type of error.
        /// </summary>
        public override SEType ErrorType
        {
            get
            {
                return SEType.Critical;
            }
        }

        /// <summary>
        /// Gets reference issue id for owner saver.
        /// </summary>
        public override string Id
        {
            get
            {
                return "CV";
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Check correctness of CV calculation data.
        /// </summary>
        /// <returns>Result of audit</returns>
        public override bool Check()
        {
            // Only for sample drilling; fails when any annulus row holds more cuttings than the
            // limit. A limit of 5 with one row at 5.1 fails.
            if (SimulationProcess.CurrentActivity is SampleDrilling)
                return !SimulationProcess.DataByDepth.Any(t => t.InsideAnnulas._CuttingsVolume > cuttingsVolume);
            return true;
        }
        #endregion
    }

    /// <summary>
    /// Validate correctness of PB - circulation without well construction.
    /// </summary>
    public class CirculationWithoutDrillString : CustomDPDataController
    {
        #region Constructors

        public CirculationWithoutDrillString(SimulationProcess aSimulationProcess)
            : base(aSimulationProcess)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets structural code.
        /// </summary>
        public override int Code
        {
            get
            {
                return 112;
            }
        }

        /// <summary>
        /// Gets description of issue.
        /// </summary>
        public override string Description
        {
            get
            {
                return Properties.Resources.ToPerformCirculationBitDepthGThZero;
            }
        }

        /// <summary>
        /// Gets type of error.
        /// </summary>
        public override SEType ErrorType
        {
            get
            {
                return SEType.Critical;
            }
        }

        /// <summary>
        /// Gets unique id of Issue in sender.
        /// </summary>
        public override string Id
        {
            get
            {
                return "CWDS";
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Check correctness of TD value, to use in circulation simulation without well construction.
        /// </summary>
        /// <returns>Result of audit</returns>
        public override bool Check()
        {
            // Only circulation operations need the bit below zero depth; every other activity
            // passes.
            return !(SimulationProcess.ActiveOperation is Circulation) || SimulationProcess.WellConstruction._BitDepth > 0;
        }

        #endregion
    }

    /// <summary>
    /// Validate data of drilling stand lengthmin
    /// </summary>
    public class DrillingStandLength : CustomErrorController
    {
        #region Constructors

        /// <summary>
        /// Creates new instance
        /// </summary>
        /// <param name="aOperation">Drilling operation to check.</param>
        public DrillingStandLength(DrillingOperation aOperation)
        {
            operation = aOperation;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Strctural code
        /// </summary>
        public override int Code
        {
            get
            {
                return 113;
            }
        }

        /// <summary>
        /// Gets description of issue.
        /// </summary>
        public override string Description
        {
            get
            {
                return Properties.Resources.StandLengthOfRigGThZero;
            }
        }

        /// <summary>
        /// Gets type of error.
        /// </summary>
        public override SEType ErrorType
        {
            get
            {
                return SEType.Warning;
            }
        }

        /// <summary>
        /// Gets reference issue id for owner saver.
        /// </summary>
        public override string Id
        {
            get
            {
                return "DSL";
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Check correctness of drilling stand length value.
        /// </summary>
        /// <returns>Reslut of check.</returns>
        public override bool Check()
        {
            // The cast assumes a Drilling operation; any other type gives null and throws. A zero
            // stand length is allowed only when connection and circulation times are both zero.
            return ((operation as Drilling).DrillingProcess._StandLength > 0 ||
                    ((operation as Drilling)._ConnectionTime == TimeSpan.Zero &&
                    (operation as Drilling)._CirculationTime == TimeSpan.Zero));
        }

        #endregion

        #region Attributes

        DrillingOperation operation;

        #endregion
    }

    /// <summary>
    /// Check correctness of step by depth for solutions engine.
    /// </summary>
    public class StepByDepthController : CustomDPDataController
    {
        #region Constructors

        /// <summary>
        /// Creates new instance.
        /// </summary>
        /// <param name="aSimulationProcess">Checked simulation process.</param>
        public StepByDepthController(SimulationProcess aSimulationProcess)
            : base(aSimulationProcess)
        {
        }
        #endregion

        #region Attributes

        /// <summary>
        /// Starts empty, so success relies on the text staying empty; the text is reset at each
        /// check made at position zero.
        /// </summary>
        string description = string.Empty;
        SEType errorType;

        #endregion

        #region Properties

        /// <summary>
        /// Gets structural code.
        /// </summary>
        public override int Code
        {
            get
            {
                return 114;
            }
        }

        /// <summary>
        /// Gets description of issue.
        /// </summary>
        public override string Description
        {
            get
            {
                return description;
            }
        }

        /// <summary>
        /// Gets type of error.
        /// </summary>
        public override SEType ErrorType
        {
            get
            {
                return errorType;
            }
        }

        /// <summary>
        /// Gets unique id of Issue in sender.
        /// </summary>
        public override string Id
        {
            get
            {
                return "SBD";
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Check correctness of step by depth value for solution engine.
        /// </summary>
        /// <returns>Result of audit</returns>
        public override bool Check()
        {
            // Validated only at the start of the simulation, when the position is zero.
            if (SimulationProcess.Position != System.TimeSpan.Zero)
                return true;

            description = string.Empty;
            if (SimulationProcess.StepByDepth <= 0)
            {
                description = string.Format(Properties.Resources.ValueOfGTh_F2, Properties.Resources.StepByDepth, 0);
                errorType = SEType.Critical;
                return false;
            }

            double fd = SimulationProcess.FinalDepth;
            // A final depth of zero gives no steps to judge and passes.
            if (fd == 0)
                return true;

            // Number of depth steps. For example 3000 / 10 gives 300 steps, which is critically
            // small.
            double steps = fd / SimulationProcess.StepByDepth;
            // The suggested step splits the range into about 100 parts.
            double target = IterationRange.GetStepSize(0, fd, 100);

            // Between 101 and 251 steps, or between 9 and 19, only a warning is raised; the error
            // type is set to warning.
            if (steps > 251)
            {
                description = string.Format(Properties.Resources.StepByDepthCriticallySmall_F1, target);
                errorType = SEType.Critical;
            }
            else if (steps > 101)
            {
                description = string.Format(Properties.Resources.StepByDepthVerySmall_F1, target);
                errorType = SEType.Warning;
            }
            else if (steps < 9)
            {
                description = string.Format(Properties.Resources.StepByDepthCriticallyHigh_F1, target);
                errorType = SEType.Critical;
            }
            else if (steps < 19)
            {
                description = string.Format(Properties.Resources.StepByDepthVeryHigh_F1, target);
                errorType = SEType.Warning;
            }
            return description == string.Empty;
        }

        #endregion
    }
}
