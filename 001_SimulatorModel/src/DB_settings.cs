/*
 * Holds calculation option flags and operating limits as Entity Framework complex types, so they
 * are stored inside whichever entity owns them. Each setting pairs a hidden underscore-prefixed
 * property, which is the mapped column, with a NotMapped public wrapper. The wrapper carries the
 * localized display name and description used for editing and sends writes through the base-class
 * helpers. CalculationSettings can copy its flags into a SimulationProcess with WriteTo and can
 * list the enabled flags as semicolon-separated labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Data.Entity;
using SimulatorModel.Properties;
using EFCore;

namespace SimulatorModel
{
    [ComplexType]
    public class CalculationSettings: CustomEFObject
    {
        #region RheologyPrediction
        /// <summary>
        /// This is the stored column for the flag. It is hidden from the property browser so that
        /// only the localized wrapper below is shown.
        /// </summary>
        [Browsable(false)]
        public bool _RheologyPrediction { get; set; }
        [NotMapped, DisplayNameRes(typeof(Resources), nameof(Resources.RheologyPrediction)), DescriptionRes(typeof(Resources), nameof(Resources.RheologyPredictionDesc))]
        public bool RheologyPrediction { get { return _RheologyPrediction; } set { SetValue(RheologyPrediction, value, v => _RheologyPrediction = v); } }
        #endregion

        #region UseInPLCRPM
        [Browsable(false)]
        public bool _UseInPLCRPM { get; set; }
        [NotMapped, DisplayNameRes(typeof(Resources), nameof(Resources.UseEffectOfRPM)), DescriptionRes(typeof(Resources), nameof(Resources.UseEffectOfRPMInPressureLoss))]
        public bool UseInPLCRPM { get { return _UseInPLCRPM; } set { SetValue(UseInPLCRPM, value, v => _UseInPLCRPM = v); } }
        #endregion

        #region UseInPLCCuttings
        [Browsable(false)]
        public bool _UseInPLCCuttings { get; set; }
        [NotMapped, DisplayNameRes(typeof(Resources), nameof(Resources.UseEffectOfCuttings)), DescriptionRes(typeof(Resources), nameof(Resources.UseEffectOfCuttingsPressureLoss))]
        public bool UseInPLCCuttings { get { return _UseInPLCCuttings; } set { SetValue(UseInPLCCuttings, value, v => _UseInPLCCuttings = v); } }
        #endregion

        #region UseInPLCEccentricity
        [Browsable(false)]
        public bool _UseInPLCEccentricity { get; set; }
        [NotMapped, DisplayNameRes(typeof(Resources), nameof(Resources.UseEffectOfEccentricity)), DescriptionRes(typeof(Resources), nameof(Resources.UseEffectOfEccentricityInPressureLoss))]
        public bool UseInPLCEccentricity { get { return _UseInPLCEccentricity; } set { SetValue(UseInPLCEccentricity, value, v => _UseInPLCEccentricity = v ); } }
        #endregion

        #region UseInPLCToolJoint
        [Browsable(false)]
        public bool _UseInPLCToolJoint { get; set; }
        [NotMapped, DisplayNameRes(typeof(Resources), nameof(Resources.UseEffectOfTJ)), DescriptionRes(typeof(Resources), nameof(Resources.UseEffectOfToolJointsInPressureLoss))]
        public bool UseInPLCToolJoint { get { return _UseInPLCToolJoint; } set { SetValue(UseInPLCToolJoint, value, v => _UseInPLCToolJoint = v ); } }
        #endregion

        /// <summary>
        /// Copies all five flags directly onto the calculator's underscore members. The bools are
        /// copied by value, so later changes here need another call to reach the calculator.
        /// </summary>
        public void WriteTo(SimulationProcess aCalculator)
        {
            aCalculator._UseInPLCEccentricity = UseInPLCEccentricity;
            aCalculator._UseInPLCRPM = UseInPLCRPM;
            aCalculator._UseInPLCToolJoint = UseInPLCToolJoint;
            aCalculator._UseInPLCCuttings = UseInPLCCuttings;
            aCalculator._RheologyPrediction = RheologyPrediction;
        }

        public override string ToString()
        {
            return AsString;
        }

        [Browsable(false)]
        public string AsString
        {
            get
            {
                // Walks the Properties table in its own order, not in declaration order. For each
                // key it reads the named property by reflection and keeps that key's label when
                // the value equals true. With only UseInPLCRPM and RheologyPrediction set, the
                // result is the DrillStringRotation label, a semicolon, then the
                // RheologyPrediction label. With no flag set, it returns an empty string.
                return string.Join(
                    ";",
                    Properties.Where(t => GetType().GetProperty(t.Key).GetValue(this, null).Equals(true)).Select(t => t.Value).ToList()
                    );
            }
        }

        /// <summary>
        /// Maps property names to the localized labels used by AsString. Each key must name a
        /// public property of this class, because GetProperty returns null for an unknown name and
        /// the value lookup would then throw.
        /// </summary>
        public static KeyValuePair<string, string>[] Properties = new KeyValuePair<string,string>[] 
        {
            new KeyValuePair<string, string>(nameof(UseInPLCRPM), Resources.DrillStringRotation),
            new KeyValuePair<string, string>(nameof(UseInPLCCuttings), Resources.HoleCleaning),
            new KeyValuePair<string, string>(nameof(UseInPLCEccentricity), Resources.Eccentricity),
            new KeyValuePair<string, string>(nameof(UseInPLCToolJoint), Resources.ToolJoints),
            new KeyValuePair<string, string>(nameof(RheologyPrediction), Resources.RheologyPrediction),
        };

    }

    /// <summary>
    /// Holds operating limits as stored raw fields, each exposed through a wrapper that works in a
    /// measurement domain.
    /// </summary>
    [ComplexType]
    public class Restrictions : CustomEFObject
    {
        public double _MaxCuttingsVolume { get; set; }
        [NotMapped, DisplayNameRes(typeof(Resources), nameof(Resources.MaxCuttingsContent))]
        public double MaxCuttingsVolume { get { return GetMeasured(_MaxCuttingsVolume, SimulatorContext.DomainIds.SolidsConcentration); } set { SetMeasured(MaxCuttingsVolume, value, v => _MaxCuttingsVolume = v, SimulatorContext.DomainIds.SolidsConcentration); } }

        [Browsable(false)]
        public double _MaxCuttingsBed { get; set; }
        /// <summary>
        /// Unlike the volume limit above, the getter passes GetMeasured a lambda that reads the
        /// field, not the field's current value.
        /// </summary>
        [NotMapped, DisplayNameRes(typeof(Resources), nameof(Resources.MaxAllowableBedHeight)), DescriptionRes(typeof(Resources), nameof(Resources.MaxAllowableBedHeightDesc))]
        public double MaxCuttingsBed { get { return GetMeasured(() => _MaxCuttingsBed, SimulatorContext.DomainIds.HoleSize); } set { SetMeasured(MaxCuttingsBed, value, v => _MaxCuttingsBed = v, SimulatorContext.DomainIds.HoleSize); } }


        [Browsable(false)]
        public double _MaxStandPipePressure { get; set; }

        [NotMapped, DisplayNameRes(typeof(Resources), nameof(Resources.MaxStandpipePressure))]
        public double MaxStandPipePressure { get { return GetMeasured(()=>_MaxStandPipePressure, SimulatorContext.DomainIds.Pressure); } set { SetMeasured(MaxStandPipePressure, value , v => _MaxStandPipePressure = v, SimulatorContext.DomainIds.Pressure); } }
    }
}
