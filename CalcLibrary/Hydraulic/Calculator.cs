using System;
using System.Collections.Generic;
using System.Linq;

namespace CalcLibrary.Hydraulic
{
	/// <summary>
	/// Drilling hydraulics in the model's base units: diameters mm, areas mm², velocities m/min,
	/// flow rates m³/min, densities kg/m³, pressures kPa, gradients kPa/m.
	/// </summary>
	public static partial class Calculator
	{
		const double G = 9.80665;
		/// <summary>Shear stress (Pa) per viscometer dial degree.</summary>
		const double PaPerDegree = 0.5110;

		/// <summary>Mean velocity (m/min) of a flow rate (m³/min) through an area (m²).</summary>
		public static double GetVelocity(double aArea, double aFlowRate)
		{
			return aFlowRate / aArea;
		}

		/// <summary>Mean mud velocity (m/min) caused in a flow area (mm²) by a closed-end string of OD <paramref name="aPipeOD"/> (mm) moving at <paramref name="aColumnSpeed"/> (m/min).</summary>
		public static double GetEffectiveMudVelocity(double aFlowArea, double aPipeOD, double aColumnSpeed)
		{
			return aFlowArea > float.Epsilon ? aColumnSpeed * Area.Disk(aPipeOD) / aFlowArea : 0.0;
		}

		/// <summary>Hydraulic power (W) of a flow rate (m³/min) against a pressure loss (kPa).</summary>
		public static double GetHydraulicPower(double aFlowRate, double aPressureLoss)
		{
			return aFlowRate / 60.0 * aPressureLoss * 1000.0;
		}

		/// <summary>Equivalent density (kg/m³) of a pressure (Pa) over a vertical depth (m).</summary>
		public static double PressureToDensity(double aPressure, double aTVD)
		{
			return aPressure / (G * aTVD);
		}

		/// <summary>
		/// Frictional pressure loss of a mud flowing at <paramref name="aVelocity"/> (m/min) in a conduit of hydraulic
		/// diameter <paramref name="aHydraulicDiameter"/> (mm) with wall roughness <paramref name="aRoughness"/> (mm).
		/// The flow curve is the fit named <paramref name="aRheologyModel"/> of the readings, or the readings themselves
		/// (log–log interpolated) when no fit has that name. Generalized Reynolds number 8ρv²/τw with the wall shear
		/// rate (3n+1)/(4n)·8v/D; laminar f = 16/Re below 3470−1370n, Dodge–Metzner turbulent friction above 4270−1370n
		/// (rough walls by Haaland where larger), linear between (API RP 13D).
		/// </summary>
		public static PLData PressureLoss(string aRheologyModel, double aHydraulicDiameter, double aRoughness,
										  double aMudWeight, IRPMData aFannReadings, double aVelocity)
		{
			Func<double, double> lStress = GetStressFunction(aRheologyModel, aFannReadings);
			double lD = aHydraulicDiameter / 1000.0;
			double lV = System.Math.Abs(aVelocity) / 60.0;
			var lResult = new PLData { Velocity = aVelocity, CriticalVelocity = GetCriticalVelocity(lStress, lD, aMudWeight) * 60.0 };
			if (lV <= 0 || lD <= 0)
			{
				lResult.FlowType = FlowType.Laminar;
				return lResult;
			}
			double lN, lTauW, lRe;
			Wall(lStress, lD, aMudWeight, lV, out lN, out lTauW, out lRe);
			double lReL = 3470 - 1370 * lN, lReT = 4270 - 1370 * lN;
			double lF;
			if (lRe <= lReL)
			{
				lF = 16.0 / lRe;
				lResult.FlowType = FlowType.Laminar;
			}
			else if (lRe >= lReT)
			{
				lF = TurbulentFriction(lRe, lN, aRoughness / 1000.0 / lD);
				lResult.FlowType = FlowType.Turbulent;
			}
			else
			{
				double lFL = 16.0 / lReL, lFT = TurbulentFriction(lReT, lN, aRoughness / 1000.0 / lD);
				lF = lFL + (lFT - lFL) * (lRe - lReL) / (lReT - lReL);
				lResult.FlowType = FlowType.Laminar_Turbulent;
			}
			lResult.ReinoldsNumber = lRe;
			lResult.FlowIndex = lN;
			lResult.PLGradient = 2.0 * lF * aMudWeight * lV * lV / lD / 1000.0;
			return lResult;
		}

		/// <summary>
		/// Corrects an annular pressure loss for string rotation (rpm) as helical flow: laminar losses scale with the
		/// apparent viscosity at the combined axial and tangential wall shear rate, turbulent ones with the resultant
		/// mean speed (tangential part half the pipe surface speed) through the Dodge–Metzner friction factor.
		/// </summary>
		public static void AddRPMEffect(double aHoleDiameter, double aPipeOD, ref PLData aData, double aRPM)
		{
			double lGap = (aHoleDiameter - aPipeOD) / 1000.0;
			double lV = System.Math.Abs(aData.Velocity) / 60.0;
			if (aRPM == 0 || lV <= 0 || lGap <= 0 || aData.FlowIndex <= 0)
				return;
			double lN = aData.FlowIndex;
			double lSurfaceSpeed = System.Math.PI * aPipeOD / 1000.0 * aRPM / 60.0;
			double lFactor;
			if (aData.FlowType == FlowType.Laminar)
			{
				double lAxial = 12.0 * lV / lGap, lTangential = lSurfaceSpeed / lGap;
				lFactor = System.Math.Pow(System.Math.Sqrt(lAxial * lAxial + lTangential * lTangential) / lAxial, lN - 1.0);
			}
			else
			{
				double lB = (1.75 - System.Math.Log10(lN)) / 7.0;
				double lResultant = System.Math.Sqrt(lV * lV + lSurfaceSpeed * lSurfaceSpeed / 4.0);
				lFactor = System.Math.Pow(lResultant / lV, 1.0 - lB * (2.0 - lN));
			}
			aData.PLGradient *= lFactor;
		}

		/// <summary>
		/// Corrects an annular pressure loss for eccentricity (% of the maximum offset) with the Haciislamoglu ratios of
		/// eccentric to concentric loss (laminar and turbulent forms) in the diameter ratio and flow index.
		/// A positive <paramref name="aEccentricity"/> is used as given, else <paramref name="aDefaultEccentricity"/>;
		/// inclination and casing are those the eccentricity was taken for.
		/// </summary>
		public static void AddEccentricityEffect(double aHoleDiameter, double aPipeOD, ref PLData aData, double aEccentricity,
												 double aDefaultEccentricity, double aInclination, bool aCased)
		{
			double lE = (aEccentricity > 0 ? aEccentricity : aDefaultEccentricity) / 100.0;
			if (lE <= 0 || aHoleDiameter <= 0 || aData.FlowIndex <= 0)
				return;
			double lK = aPipeOD / aHoleDiameter, lN = aData.FlowIndex, lSqrtN = System.Math.Sqrt(lN);
			double lR = aData.FlowType == FlowType.Laminar
				? 1 - 0.072 * lE / lN * System.Math.Pow(lK, 0.8454) - 1.5 * lE * lE * lSqrtN * System.Math.Pow(lK, 0.1852) + 0.96 * lE * lE * lE * lSqrtN * System.Math.Pow(lK, 0.2527)
				: 1 - 0.048 * lE / lN * System.Math.Pow(lK, 0.8454) - 2.0 / 3.0 * lE * lE * lSqrtN * System.Math.Pow(lK, 0.1852) + 0.285 * lE * lE * lE * lSqrtN * System.Math.Pow(lK, 0.2527);
			aData.PLGradient *= System.Math.Max(lR, 0.0);
		}

		/// <summary>Bit nozzles (Cd = 0.95).</summary>
		public static class Bit
		{
			const double Cd = 0.95;
			/// <summary>Standard nozzle size step, 1/32 in in mm.</summary>
			const double SizeStep = 25.4 / 32.0;

			/// <summary>Pressure loss (kPa) across nozzles of total flow area <paramref name="aTFA"/> (mm²) at a flow rate (m³/min) and mud weight (kg/m³).</summary>
			public static double PressureLoss(double aTFA, double aFlowRate, double aMudWeight)
			{
				double lV = aFlowRate / 60.0 / (aTFA / 1e6);
				return aMudWeight * lV * lV / (2.0 * Cd * Cd) / 1000.0;
			}

			/// <summary>Jet impact force (N) ρ·Q·vn of nozzles of total flow area <paramref name="aTFA"/> (mm²).</summary>
			public static double JetImpactForce(double aTFA, double aFlowRate, double aMudWeight)
			{
				double lQ = aFlowRate / 60.0;
				return aMudWeight * lQ * lQ / (aTFA / 1e6);
			}

			/// <summary>Total flow area (mm²) that spends the pressure margin (kPa) across the bit at a flow rate (m³/min) and mud weight (kg/m³).</summary>
			public static double GetOptimalTFA(double aFlowRate, double aMudWeight, double aPressureMargin)
			{
				return aFlowRate / 60.0 * System.Math.Sqrt(aMudWeight / (2.0 * aPressureMargin * 1000.0)) / Cd * 1e6;
			}

			/// <summary>Sizes (mm, steps of 1/32 in) of <paramref name="aCount"/> nozzles whose total area comes nearest to <paramref name="aArea"/> (mm²).</summary>
			public static IEnumerable<double> JetsSizeOptimization(double aArea, int aCount)
			{
				if (aCount <= 0 || aArea <= 0)
					return new double[0];
				int lSteps = (int)System.Math.Floor(System.Math.Sqrt(4.0 * aArea / (System.Math.PI * aCount)) / SizeStep);
				var lSizes = Enumerable.Repeat(lSteps, aCount).ToArray();
				Func<double> lTotal = () => lSizes.Sum(t => Area.Disk(t * SizeStep));
				for (int i = 0; i < aCount; i++)
				{
					double lBefore = System.Math.Abs(lTotal() - aArea);
					lSizes[i]++;
					if (System.Math.Abs(lTotal() - aArea) >= lBefore)
					{
						lSizes[i]--;
						break;
					}
				}
				return lSizes.Select(t => t * SizeStep).OrderByDescending(t => t).ToArray();
			}
		}

		static double TurbulentFriction(double aRe, double aN, double aRelativeRoughness)
		{
			double lA = (System.Math.Log10(aN) + 3.93) / 50.0, lB = (1.75 - System.Math.Log10(aN)) / 7.0;
			double lF = lA / System.Math.Pow(aRe, lB);
			if (aRelativeRoughness > 0)
			{
				double lInv = -1.8 * System.Math.Log10(System.Math.Pow(aRelativeRoughness / 3.7, 1.11) + 6.9 / aRe);
				lF = System.Math.Max(lF, 1.0 / (lInv * lInv) / 4.0);
			}
			return lF;
		}

		/// <summary>Local flow index, wall shear stress (Pa) and generalized Reynolds number at a mean velocity (m/s).</summary>
		static void Wall(Func<double, double> aStress, double aD, double aRho, double aV, out double aN, out double aTauW, out double aRe)
		{
			double lNominal = 8.0 * aV / aD;
			double lT1 = aStress(lNominal), lT2 = aStress(lNominal * 1.1);
			aN = lT1 > 0 && lT2 > 0 ? System.Math.Log(lT2 / lT1) / System.Math.Log(1.1) : 1.0;
			aN = System.Math.Min(System.Math.Max(aN, 0.1), 1.0);
			aTauW = aStress(lNominal * (3 * aN + 1) / (4 * aN));
			aRe = aTauW > 0 ? 8.0 * aRho * aV * aV / aTauW : double.MaxValue;
		}

		/// <summary>Velocity (m/s) at which the generalized Reynolds number reaches the laminar limit, by bisection.</summary>
		static double GetCriticalVelocity(Func<double, double> aStress, double aD, double aRho)
		{
			if (aD <= 0 || aRho <= 0)
				return 0.0;
			double lLow = 1e-4, lHigh = 100.0;
			for (int i = 0; i < 60; i++)
			{
				double lMid = System.Math.Sqrt(lLow * lHigh), lN, lTau, lRe;
				Wall(aStress, aD, aRho, lMid, out lN, out lTau, out lRe);
				if (lRe < 3470 - 1370 * lN) lLow = lMid; else lHigh = lMid;
			}
			return lLow;
		}

		/// <summary>Shear stress (Pa) as a function of shear rate (1/s): the named fit of the readings, else the readings log–log interpolated.</summary>
		static Func<double, double> GetStressFunction(string aRheologyModel, IRPMData aReadings)
		{
			var lMethod = Methods.FirstOrDefault(t => t.Name == aRheologyModel);
			if (lMethod != null)
			{
				var lFactors = lMethod.GetRHFactors(aReadings);
				return aRate => PaPerDegree * lMethod.GetCalcRheology(lFactors, aRate / CustomMethod.GetShearRate(1));
			}
			var lPoints = RPMData.RPMs.OrderBy(t => t).Select(t => new { Rate = CustomMethod.GetShearRate(t), Stress = PaPerDegree * aReadings.Get(t) })
				.Where(t => t.Stress > 0).ToArray();
			return aRate =>
			{
				if (lPoints.Length == 0) return 0.0;
				if (lPoints.Length == 1) return lPoints[0].Stress;
				int i = 1;
				while (i < lPoints.Length - 1 && lPoints[i].Rate < aRate) i++;
				var a = lPoints[i - 1]; var b = lPoints[i];
				return System.Math.Exp(Interpolation.Calculator.Linear(System.Math.Log(a.Rate), System.Math.Log(a.Stress), System.Math.Log(b.Rate), System.Math.Log(b.Stress), System.Math.Log(aRate)));
			};
		}
	}
}
