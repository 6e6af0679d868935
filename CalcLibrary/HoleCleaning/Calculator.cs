using System;

namespace CalcLibrary.HoleCleaning
{
	/// <summary>
	/// Hole-cleaning indicators.
	/// </summary>
	public static class Calculator
	{
		/// <summary>
		/// Cuttings carrying index (Robinson): CCI = K·AV·MW / 400000, with the power-law consistency
		/// K = (PV + YP)·511^(1 − n) from the 600 and 300 rpm Fann readings, n = 3.32·log10((2PV + YP)/(PV + YP)),
		/// AV in ft/min and MW in ppg. A value of 1 or more means good hole cleaning.
		/// </summary>
		/// <param name="aVelocity">Annular velocity, m/min.</param>
		/// <param name="aMudWeight">Mud weight, kg/m³.</param>
		/// <param name="aR600">Fann reading at 600 rpm.</param>
		/// <param name="aR300">Fann reading at 300 rpm.</param>
		public static double GetCCI(double aVelocity, double aMudWeight, double aR600, double aR300)
		{
			double lPV = aR600 - aR300;
			double lYP = aR300 - lPV;
			double lN = 3.32 * Math.Log10((2 * lPV + lYP) / (lPV + lYP));
			double lK = (lPV + lYP) * Math.Pow(511, 1 - lN);
			return lK * Converter.Length.m_to_ft(aVelocity) * Converter.Density.kgm3_to_ppg(aMudWeight) / 400000;
		}

		/// <summary>
		/// Feeding concentration of cuttings at the bit, in volume percent: the drilled volume rate
		/// (ROP times bit area) over the sum of that rate and the mud flow rate.
		/// </summary>
		/// <param name="aROP">Rate of penetration, m/h.</param>
		/// <param name="aBitSize">Bit diameter, mm.</param>
		/// <param name="aFlowRate">Mud flow rate, m³/min.</param>
		public static double GetFeedingConcentration(double aROP, double aBitSize, double aFlowRate)
		{
			double lCuttingsRate = aROP / 60 * Math.PI / 4 * Math.Pow(aBitSize / 1000, 2);
			return lCuttingsRate + aFlowRate > 0 ? lCuttingsRate / (lCuttingsRate + aFlowRate) * 100 : 0;
		}
	}
}
