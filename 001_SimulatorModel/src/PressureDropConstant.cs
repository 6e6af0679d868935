/*
 * Adds a custom hydraulic loss. AddData converts the mud weight to ppg and the flow rate to gpm,
 * multiplies the weight by the squared rate and divides by the stored constant. It then converts
 * that psi figure to kPa and adds it to the running pressure loss in aTo.
 */
using CalcLibrary;
using CalcLibrary.Hydraulic;
using EFCore;
using EFCore.ValidationExt;
using SimulatorModel.Properties;
using System;
/// <summary>
/// TDS about Custom Hydraulics Calculations Data
/// </summary>
namespace SimulatorModel
{   
    [DisplayNameRes(typeof(Resources), "PressureDropConstant")]
    [DescriptionRes(typeof(Resources), "PressureDropConstantDesc")]
    [Applicability(6000)]
    public class PressureDropConstant : SingleDoubleDTDS, ICustomHydraulicData
    {                  
        #region ICustomHydraulicData Members
        public void AddData(double aMudWeight, IRPMData aFannReadings, SimulationProcess aSP, HydraulicsData aTo)
        {
            // The parameter is reused to hold the weight in ppg; the caller's value is unaffected.
            aMudWeight = Converter.Density.kgm3_to_ppg(aMudWeight);
            double flowRateInGPM = Converter.FlowRate.M3PM_To_GPM(aSP.DrillingParameters._FlowRate);
            // Example: 10 ppg at 400 gpm with a Value of 160000 gives 10 × 160000 / 160000 = 10
            // psi, added as about 68.95 kPa.
            aTo._PressureLoss += Converter.Pressure.psi_to_kPa(aMudWeight * Math.Pow(flowRateInGPM, 2) / Value);
        }

        #endregion

        /// <summary>
        /// The override only attaches GreaterThan. No domain id is passed, so Value is the raw
        /// number, and it is the divisor in AddData.
        /// </summary>
        [GreaterThan(0, -1)]
		public override double Value
		{
            get
            {
                return base.Value;
            }
            set
            {
                base.Value = value;
            }
		}
	}
}
