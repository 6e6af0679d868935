/*
 * Models one step of a drilling process, computes its depth and timing from the steps before it,
 * and runs the hydraulics and hole-cleaning calculations for that step. Each operation is attached
 * to a DrillingProcess through an EFOwnership object built in the constructor, and most derived
 * values read the owner's Operations list, so a step without an owner reports zeros. Subclasses
 * supply the actual progress and duration by overriding the virtual underscore properties, and the
 * depth, start-time and bit-position values are built from them. The hydraulic methods assume the
 * owner is a SimulationProcess and call down from a DepthData entry to pipe and annulus sections
 * and then to the shared pressure-loss routine. Property-change handling passes duration and
 * progress changes up to the process and refreshes every list row for other changes, because each
 * step's values depend on its neighbours.
 */
using System;
using System.Linq;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using System.ComponentModel;
using EFCore;
using MathNet.Numerics.LinearAlgebra;

namespace SimulatorModel
{
    public class DrillingOperation : CustomEFObject, IPositional
    {
        public DrillingOperation()
        {
            // Links this operation to its owner through the static ownerProperty expression and
            // the owner's Operations collection; the DrillingProcessId and DrillingProcess
            // properties below read and write through this object.
            _DrillingProcess = new EFOwnership<DrillingProcess, DrillingOperation>(this, ownerProperty, t => t.Operations);
        }

        #region P/Os

        #region DrillingProcess

        /// <summary>
        /// Shared by every instance and passed to each EFOwnership, so it must stay a plain
        /// property selector for DrillingProcess.
        /// </summary>
        static Expression<Func<DrillingOperation, DrillingProcess>> ownerProperty = t => t.DrillingProcess;

        [NotMapped]
        public EFOwnership<DrillingProcess, DrillingOperation> _DrillingProcess { get; private set; }

        public long? DrillingProcessId
        {
            get
            {
                return _DrillingProcess.OwnerId;
            }
            set
            {
                _DrillingProcess.OwnerId = value;
            }
        }

        public DrillingProcess DrillingProcess
        {
            get
            {
                return _DrillingProcess.Owner;
            }
            set
            {
                _DrillingProcess.Owner = value;
            }
        }
        #endregion

        #region Position
        [Browsable(false)]
        public Int32 _Position { get; set; }
        [NotMapped]
        public Int32 Position
        {
            get
            {
                return _Position;
            }
            set
            {
                // The setter does not write _Position itself; it asks the owner's Operations list
                // to move this item, so it needs DrillingProcess to be set first.
                DrillingProcess.Operations.ChangePosition(this, value);
            }
        }
        #endregion

        #region OperationName
        /// <summary>
        /// Gets operation name
        /// </summary>
        [NotMapped]
        public virtual string OperationName
        {
            get
            {
                // Returns the runtime type name, so each subclass reports its own class name
                // unless it overrides this.
                return this.GetType().Name;
            }
        }
        #endregion

        #region OperationProgress
        [NotMapped]
        [Browsable(false)]
        public virtual Double _OperationProgress
        {
            get
            {
                // The base step makes no depth progress; subclasses override this raw value, and
                // depth sums below add it up.
                return 0;
            }
        }

        /// <summary>
        /// x_m operation progress
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "OperationProgress")]
        public Double OperationProgress
        {
            get
            {
                // The public value wraps the raw one in GetMeasured, while internal depth sums use
                // the raw underscore values.
                return GetMeasured(() => _OperationProgress);
            }
        }
        #endregion

        #region OperationDuration

        [NotMapped]
        [Browsable(false)]
        public virtual TimeSpan _OperationDuration
        {
            get
            {
                // The base step takes no time; StartTime and GetBitPosition add up overridden
                // values of this across steps.
                return TimeSpan.Zero;
            }
        }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "OperationDuration")]
        [DescriptionRes(typeof(Properties.Resources), "OperationDurationDesc")]
        public TimeSpan OperationDuration
        {
            get
            {
                return _OperationDuration;
            }
        }
        #endregion

        #region InitialDepth
        [NotMapped]
        [Browsable(false)]
        public Double _InitialDepth
        {
            get
            {
                if (DrillingProcess != null)
                    return DrillingProcess._InitialDepth + DrillingProcess.Operations.Where(t => t._Position < _Position)
                                                                                  .Sum(t => t._OperationProgress);
                // With no owning process there is no initial depth or earlier steps to add.
                return 0;
            }
        }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "InitialDepth")]
        public Double InitialDepth
        {
            get
            {
                return GetMeasured(() => _InitialDepth);
            }
        }
        #endregion
        #region FinalDepth
        [NotMapped]
        [Browsable(false)]
        public Double _FinalDepth
        {
            get
            {
                // Example: starting at 1080 with progress 20, this step ends at 1100.
                return _InitialDepth + _OperationProgress;
            }
        }

        [NotMapped]
        public Double FinalDepth
        {
            get
            {
                return GetMeasured(() => _FinalDepth);
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Gets the Bit Position with the assumption is that the current design step is completed
        /// </summary>
        /// <param name="aAtTime"></param>
        /// <returns></returns>
        public virtual double GetBitPosition(TimeSpan aAtTime)
        {
            // Without an owner there is no list to walk, so the base result is 0.
            if (DrillingProcess == null) return 0;

            var prevStep = DrillingProcess.Operations.Previous(this);

            // The first step uses the process initial bit position; later steps ask the previous
            // step for its position at that step's full duration, so the call recurses back
            // through every earlier step. The base version never reads aAtTime.
            if (prevStep == null) return DrillingProcess._InitialBitPosition;
            else return prevStep.GetBitPosition(prevStep._OperationDuration);
        }

        public virtual Double GetDrillingProgress(TimeSpan aAtTime)
        {
            // Base hook that reports no progress at any time; subclasses override it.
            return 0;
        }

        /// <summary>
        /// Base hook that adds no mud data; subclasses override it.
        /// </summary>
        public virtual void AddMudData(TimeSpan aAtTime, SimulationProcess aSP)
        {
        }

        [NotMapped]
        public virtual String Description
        {
            get
            {
                return string.Empty;
            }
        }

        public TimeSpan StartTime
        {
            get
            {
                // Adds up the durations of the operations that come before this one in the list's
                // enumeration order, which may differ from _Position order. Example: earlier steps
                // of 2 h and 30 min give a start time of 2:30.
                var lWaitingDuration = TimeSpan.Zero;
                if (DrillingProcess == null) return lWaitingDuration;
                foreach (var d in DrillingProcess.Operations)
                {
                    // Stops at this operation, so only earlier steps count; if this item were not
                    // in the list, every step's duration would be added.
                    if (d == this)
                        break;
                    lWaitingDuration = lWaitingDuration.Add(d._OperationDuration);
                }

                return lWaitingDuration;
            }
        }

        /// <summary>
        /// Gets the future activity
        /// </summary>
        /// <param name="aAtTime"></param>
        /// <returns></returns>
        public virtual TimeSpan GetNextStep(TimeSpan aAtTime, TimeSpan aRequired)
        {
            // Returns whichever is smaller, the time left in this step or the time required.
            // Example: duration 3 h, at 2 h, required 2 h, so the result is 1 h. A time past the
            // duration gives a negative result.
            return TimeSpan.FromSeconds(Math.Min((_OperationDuration - aAtTime).TotalSeconds, aRequired.TotalSeconds));
        }

        public virtual DrillingOperation GetActivity(TimeSpan aAtTime)
        {
            // A plain step is its own activity at every time; composite subclasses can return a
            // child step.
            return this;
        }

        protected virtual void InternalUpdateHydraulic(HydraulicsData aData, double aHydraulicDiameter, double aFlowArea,
                                                       string aRheologyModel, double aMudWeight, CalcLibrary.Hydraulic.IRPMData aFannReadings,
                                                       HydraulicCalculationOptions aOptions)
        {
            // Casts the owner to SimulationProcess without a check, so every hydraulic method
            // needs the owner to be a SimulationProcess.
            var lDrillingParameters = (DrillingProcess as SimulationProcess).DrillingParameters;

            // Velocity is flow rate divided by flow area after the area is divided by one million;
            // a flow area at or below float.Epsilon gives zero so there is no division by zero.
            aData._MudVelocity = aFlowArea > float.Epsilon ? lDrillingParameters._FlowRate / (aFlowArea / 1000_000.0) : 0;

            // Pipe movement adds extra mud velocity only while the column is moving.
            if ((DrillingProcess as SimulationProcess).DrillingParameters._ColumnSpeed != 0)
            {
                var lTPCoefficient = (DrillingProcess as SimulationProcess).TrippingFlowDistribution;
                // Uses the first depth entry flagged as the bit position to get the pipe OD for
                // the displacement term.
                var lDepthData = (DrillingProcess as SimulationProcess).DataByDepth.FirstOrDefault(t => t.BitPosition);
                if (lDepthData != null)
                {
                    // The displaced-flow velocity is split between the two paths: the annulus gets
                    // the TrippingFlowDistribution share and the pipe inside gets the remaining (1
                    // - share).
                    if (aData is AnnularSectionData)
                        aData._MudVelocity += CalcLibrary.Hydraulic.Calculator.GetEffectiveMudVelocity(aFlowArea, lDepthData._PipeOD, (DrillingProcess as SimulationProcess).DrillingParameters._ColumnSpeed) * lTPCoefficient;
                    else
                        aData._MudVelocity += CalcLibrary.Hydraulic.Calculator.GetEffectiveMudVelocity(aFlowArea, lDepthData._PipeOD, (DrillingProcess as SimulationProcess).DrillingParameters._ColumnSpeed) * (1 - lTPCoefficient);
                }
            }

            // Pressure loss is computed from the absolute velocity, so reverse flow gets the same
            // magnitude as forward flow.
            var lPLData = CalcLibrary.Hydraulic.Calculator.PressureLoss(aRheologyModel,
                                                                        aHydraulicDiameter,
                                                                        0.0,
                                                                        aMudWeight, aFannReadings,
                                                                        Math.Abs(aData._MudVelocity));

            //Add effect of RPM           
            if (aData is AnnularSectionData)
            {
                // For annular data the Owner depth entry supplies hole diameter, pipe OD,
                // eccentricity, inclination and hole type for the optional corrections.
                var lDepthData = (aData as AnnularSectionData).Owner;
                if ((aOptions & HydraulicCalculationOptions.RPM) == HydraulicCalculationOptions.RPM)
                {
                    CalcLibrary.Hydraulic.Calculator.AddRPMEffect(lDepthData._HoleDiameter, lDepthData._PipeOD,
                                                                  ref lPLData, (DrillingProcess as SimulationProcess).GetDrillStringRPM());
                }

                if ((aOptions & HydraulicCalculationOptions.Eccentricity) == HydraulicCalculationOptions.Eccentricity)
                {
                    // The last argument is true for any hole type other than open hole.
                    CalcLibrary.Hydraulic.Calculator.AddEccentricityEffect(lDepthData._HoleDiameter, lDepthData._PipeOD,
                                                                           ref lPLData,
                                                                           lDepthData._Eccentricity,
                                                                           0,
                                                                           lDepthData._Inclination,
                                                                           lDepthData._HoleType != CalcLibrary.WellDesign.WCDetailType.OpenHole);
                }
            }

            // Gives the gradient back the sign of the velocity, so reverse flow yields a negative
            // gradient and zero velocity yields zero.
            lPLData.PLGradient *= Math.Sign(aData._MudVelocity);

            // Copies the computed loss data into aData; UpdateHydraulic then reads _PLGradient and
            // _CriticalVelocity from it.
            aData.Read(lPLData);
        }

        public void UpdatePipeHydraulic(PipeSection aPipeSection, PipeSectionData aData, double aLength,
                                        HydraulicCalculationOptions aOptions)
        {
            double lSpecialSpecLength = 0;
            // Resets the section before accumulating so values from the previous calculation are
            // not carried over.
            aData.Reset();

            var lToolJointPinBox = aPipeSection.Pipe.Specification.FirstOrDefault(t => t is ToolJointPinBox) as ToolJointPinBox;
            var lToolJointHydraulic = new HydraulicsData();

            // Tool Joint
            if ((aOptions & HydraulicCalculationOptions.ToolJoint) == HydraulicCalculationOptions.ToolJoint)
                if (lToolJointPinBox != null)
                {
                    // Tool joint length is the section length divided by 10, times the joint
                    // length in metres. Example: 100 length with a 0.5 m joint gives 5.
                    lSpecialSpecLength = aLength / 10.0 * lToolJointPinBox.GetLengthInMeter();

                    if (lSpecialSpecLength > 0)
                    {
                        // The tool joint part is calculated into a separate HydraulicsData using
                        // the joint inner diameter, with aData passed as the Fann readings source.
                        UpdateHydraulic(lToolJointHydraulic, lToolJointPinBox._ID, 
                                        CalcLibrary.AnnularSection.Area(lToolJointPinBox._ID, 0), lSpecialSpecLength,
                                        aData.MudInside.RheologyModel, aData._LMW, aData, aOptions);
                    }
                }

            // The pipe body covers the rest of the length using the pipe inner diameter; when the
            // option is off or no joint exists, the special length is 0 and the body covers
            // everything.
            UpdateHydraulic(aData, aPipeSection.Pipe._ID, 
                            CalcLibrary.AnnularSection.Area(aPipeSection.Pipe._ID, 0), aLength - lSpecialSpecLength,
                            aData.MudInside.RheologyModel, aData._LMW, aData, aOptions);

            if (aLength > 0)
            {
                aData._PressureLoss += lToolJointHydraulic._PressureLoss;
                // The gradient is recomputed over the full length. Example: joint loss 2 plus body
                // loss 9.5 over 100 gives loss 11.5 and gradient 0.115. For zero length, the body
                // calculation's gradient is kept.
                aData._PLGradient = aData._PressureLoss / aLength;
            }
        }

        public void UpdateAnnulusHydraulic(PipeSection aPipeSection, AnnularSectionData aData, double aLength, 
                                           HydraulicCalculationOptions aOptions)
        {
            double lSpecialSpecLength = 0;
            aData.Reset();

            if ((aOptions & HydraulicCalculationOptions.ToolJoint) == HydraulicCalculationOptions.ToolJoint)
            {
                var lToolJointPinBox = aPipeSection.Pipe.Specification.FirstOrDefault(t => t is ToolJointPinBox) as ToolJointPinBox;
                if (lToolJointPinBox != null)
                {
                    // Same joint length rule as the pipe side, but here it only decides how much
                    // length uses the tool-joint annulus geometry.
                    lSpecialSpecLength = aLength / 10.0 * lToolJointPinBox.GetLengthInMeter();
                }
            }

            // With the Cuttings option the annulus uses the mud weight that includes cuttings;
            // otherwise it uses the plain mud weight.
            var lMW = (aOptions & HydraulicCalculationOptions.Cuttings) == HydraulicCalculationOptions.Cuttings
                          ? aData._LMWWithCuttings
                          : aData._LMW;

            // The temporary joint annulus shares the same Owner so the RPM and eccentricity
            // corrections read the same depth geometry.
            var lToolJointAnnulusHydraulic = new AnnularSectionData { Owner = aData.Owner };

            // The joint part uses the reduced hydraulic diameter and flow area that include the
            // tool joint.
            if (lSpecialSpecLength > 0)
                UpdateHydraulic(lToolJointAnnulusHydraulic, aData._HydraulicDiameterWithTJ, aData._FlowAreaWithTJ, 
                                lSpecialSpecLength, aData.MudInside.RheologyModel, lMW, aData, aOptions);

            UpdateHydraulic(aData, aData._HydraulicDiameter, aData._FlowArea, aLength - lSpecialSpecLength,
                            aData.MudInside.RheologyModel, lMW, aData, aOptions);

            if (aLength > 0)
            {
                // Adds the joint part to the body loss and spreads the total over the whole
                // length, as on the pipe side.
                aData._PressureLoss += lToolJointAnnulusHydraulic._PressureLoss;
                aData._PLGradient = aData._PressureLoss / aLength;
            }
        }

        public void UpdateHydraulic(DepthData aDD, Double aPreviousDepth, HydraulicCalculationOptions aOptions)
        {
            // The interval length runs from the previous depth down to this entry's measured
            // depth.
            var lLength = aDD._MD - aPreviousDepth;

            // Both sides are reset first, so if no pipe section is found they stay reset rather
            // than keeping old values.
            aDD.InsidePipe.Reset();
            aDD.InsideAnnulas.Reset();

            // At measured depth 0 the first pipe section is used; otherwise it is the first
            // section whose top and bottom enclose the depth, with both ends inclusive.
            var lPipeSection = aDD._MD == 0
                                   ? (DrillingProcess as SimulationProcess).WellConstruction.PipeSections.FirstOrDefault()
                                   : (DrillingProcess as SimulationProcess).WellConstruction.PipeSections.FirstOrDefault(t => t._Bottom >= aDD._MD &&
                                                                                                                              t._Top <= aDD._MD);
            if (lPipeSection == null)
                return;
            
            UpdatePipeHydraulic(lPipeSection, aDD.InsidePipe, lLength, aOptions);

            UpdateAnnulusHydraulic(lPipeSection, aDD.InsideAnnulas, lLength, aOptions);
        }

        public void UpdateHydraulic(HydraulicsData aData, double aHydrailicDiameter, double aFlowArea, double aLength, 
                                    string aRheologyModel, double aMudWeight, CalcLibrary.Hydraulic.IRPMData aFannReadings, 
                                    HydraulicCalculationOptions aOptions)
        {
            // After the gradient is set, the critical flow rate is derived from the flow area and
            // critical velocity, and the loss is length times gradient. Example: gradient 0.1 over
            // 95 gives 9.5.
            InternalUpdateHydraulic(aData, aHydrailicDiameter, aFlowArea, aRheologyModel, aMudWeight, aFannReadings, aOptions);
            aData._CriticalFlowRate = CalcLibrary.AnnularSection.FlowRate(aFlowArea, aData._CriticalVelocity);
            aData._PressureLoss = aLength * aData._PLGradient;
        }

        public virtual void UpdateHoleCleaning(DepthData aData, SimulationProcess aSimulationProcess)
        {
            var lClark = new CalcLibrary.HoleCleaning.Clark.Clark();
            // Converts to the Clark model inputs: eccentricity from percent to a fraction, and
            // diameters divided by 1000.
            var lHole = new CalcLibrary.HoleCleaning.Clark.Hole
                            {
                                Angle = aData._Inclination,
                                Eccentricity = aData.Eccentricity/100,
                                OD = aData._HoleDiameter/1000,
                                ID = aData._PipeOD/1000,
                            };

            // Solids size is divided by 1000, specific gravity multiplied by 1000, and sphericity
            // changed from percent to a fraction.
            var lCuttings = new CalcLibrary.HoleCleaning.Clark.Cuttings(aSimulationProcess.DrillingSolids._Size / 1000,
                                                                        aSimulationProcess.DrillingSolids._SpGravity * 1000,
                                                                        aSimulationProcess.DrillingSolids._Sphericity / 100,
                                                                        0.4);

            // A missing bit size becomes 0; the size is divided by 1000 and then scaled by the
            // washout multiplier for the current bit depth.
            var lBitSize = (DrillString._GetBitSize(aSimulationProcess.Column, aSimulationProcess.Interval, true) ?? 0)/1000;


            var lWashout = new WashoutFactorController(aSimulationProcess, 
                                                       aSimulationProcess.WellConstruction._BitDepth);

            lBitSize *= lWashout.BitSizeMultiplier;

            // Flow rate is divided by 60 and forced to 0 when there is no pipe OD; ROP is divided
            // by 3600 to get the per-second rate the Clark model uses.
            var lOperation = new CalcLibrary.HoleCleaning.Clark.OperationMode
                                 {
                                     FlowRate = aData._PipeOD > 0 ? aSimulationProcess.DrillingParameters._FlowRate/60 : 0,
                                     ROP = aSimulationProcess.DrillingParameters._ROP/60.0/60.0, //m/s
                                     BitSize = lBitSize, //m
                                     RPM = (aSimulationProcess as SimulationProcess).GetDrillStringRPM()
                                 };

            var lMudPortion = aData.InsideAnnulas.MudInside;
            var lMud = new CalcLibrary.HoleCleaning.Clark.Mud(lMudPortion._MudWeight,
                                                                                    lMudPortion._rpm600,
                                                                                    lMudPortion._rpm300,
                                                                                    lMudPortion._rpm200,
                                                                                    lMudPortion._rpm100,
                                                                                    lMudPortion._rpm6,
                                                                                    lMudPortion._rpm3);

            CalcLibrary.HoleCleaning.Clark.Output lOutput;
            if (lOperation.FlowRate > 0)
            {
                // With flow present the full model runs, and its velocity outputs are multiplied
                // by 60 before they are stored.
                lOutput = lClark.Execute(lHole, lOperation, lMud, lCuttings);

                aData.InsideAnnulas._MudVelocity = lOutput.MudVelocity * 60;

                if ((aSimulationProcess as SimulationProcess).UseStaticCuttingsConcentration)
                {
                    // Cuttings volume is taken from the model's concentration only when the static
                    // cuttings concentration setting is on.
                    aData.InsideAnnulas.CuttingsVolume = lOutput.Concentration * 100;
                }

                aData.InsideAnnulas._SettlingVelocity = lOutput.SettlingVelocity * 60;
                aData.InsideAnnulas._TransportEfficiency = lOutput.TransportRatio;

                aData.InsideAnnulas._MinFlowRate = lOutput.MinFlowRate * 60;
                // The bed height is replaced when static concentration is on, when cuttings are
                // present, or when the new height is lower than the stored one. Example: stored
                // 20, model gives 0.03 m, no cuttings, so the stored 20 stays; a 0.015 m result
                // would lower it to 15.
                if ((aSimulationProcess as SimulationProcess).UseStaticCuttingsConcentration ||
                    aData.InsideAnnulas.CuttingsVolume > 0 ||
                    aData._StaticBedHeight > lOutput.BedHeight * 1000.0)
                    aData._StaticBedHeight = lOutput.BedHeight * 1000.0;
            }
            else
            {
                // With no flow only the settling velocity is computed, transport efficiency is set
                // to 0, and the other annulus outputs are left unchanged.
                aData.InsideAnnulas._SettlingVelocity = lClark.SettlingVelocityNoFlow(lHole, lOperation, lMud, lCuttings) * 60;
                aData.InsideAnnulas._TransportEfficiency = 0;
            }
        }

        /// <summary>
        /// Write the setting of the operation to Drilling Parameters
        /// </summary>
        /// <param name="aDrillingParameters"></param>
        internal virtual void Write(DrillingParameters aDrillingParameters)
        {
            // The base step puts no flow, rotation or penetration into the parameters; subclasses
            // override this to write their own settings.
            aDrillingParameters._FlowRate = 0;
            aDrillingParameters._RPM = 0;
            aDrillingParameters._ROP = 0;
        }

        public override string ToString()
        {
            return OperationName;
        }

        public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
        {
            base._PropertyChanged(aProperty);

            // Changes to duration or progress are passed up to the owner as its aggregate Duration
            // or Progress change.
            if (aProperty.PropertyName.Equals("OperationDuration"))
            {
                if (DrillingProcess != null)
                    DrillingProcess._PropertyChanged("Duration");
            }
            else if (aProperty.PropertyName.Equals("OperationProgress"))
            {
                if (DrillingProcess != null)
                    DrillingProcess._PropertyChanged("Progress");
            }
            else if (aProperty.PropertyName == string.Empty)
            {
                // An empty name means all properties changed, so this re-enters the method with
                // the two tracked names to notify the owner, then returns to skip the list refresh
                // below.
                _PropertyChanged(new SkipItemChanged("OperationDuration"));
                _PropertyChanged(new SkipItemChanged("OperationProgress"));
                return;
            }
            else
            {
                // Any other property change is raised as a general change, and then every row of
                // the owner's list gets an ItemChanged event, since each step's depths and start
                // time depend on the others.
                base._PropertyChanged(string.Empty);
                
                if (DrillingProcess != null)
                {
                    for (int i = 0; i < DrillingProcess.Operations.Count; i++)
                    {
                        DrillingProcess.Operations.OnListChanged(ListChangedType.ItemChanged, i);
                    }
                }
            }
        }

        /// <summary>
        /// Base hook that does nothing; subclasses can override it to respond when the simulation
        /// process reports an error.
        /// </summary>
        public virtual void HandleError(SimulationProcess aProcess)
        {
        }
    }
}
