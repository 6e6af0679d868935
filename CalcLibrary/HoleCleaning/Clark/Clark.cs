using System;

namespace CalcLibrary.HoleCleaning.Clark
{
	/// <summary>
	/// Mechanistic hole-cleaning model after Clark &amp; Bickham: the cuttings slip velocity from a
	/// drag-weight balance in a Herschel-Bulkley mud, the transport ratio of suspended cuttings and,
	/// in inclined hole, the equilibrium height of a cuttings bed at which the velocity over the bed
	/// reaches the critical rolling velocity of a bed particle. SI units throughout.
	/// </summary>
	public class Clark
	{
		/// <summary>Gravity acceleration, m/s².</summary>
		const double G = 9.80665;

		/// <summary>Inclination above which a cuttings bed can form, degrees.</summary>
		const double BedAngle = 30;

		/// <summary>Friction coefficient of a particle on the bed (angle of repose about 31°).</summary>
		const double BedFriction = 0.6;

		/// <summary>Lowest transport ratio that keeps a near-vertical annulus clean.</summary>
		const double MinTransportRatio = 0.5;

		/// <summary>Runs the model for one depth with flow.</summary>
		public Output Execute(Hole aHole, OperationMode aOperation, Mud aMud, Cuttings aCuttings)
		{
			double lAngle = Converter.Angle.Degree_To_Radian(aHole.Angle);
			double lArea = FlowArea(aHole.OD, aHole.ID, aHole.Eccentricity, 0);
			double lFlowShear = FlowShearRate(aOperation.FlowRate / lArea, HydraulicDiameter(aHole.OD, aHole.ID, aHole.Eccentricity, 0), aMud.N);

			// Velocity needed to keep the annulus clean: suspended transport, and in inclined hole
			// also rolling of the particles off the bed.
			double lSlip = SettlingVelocity(aMud, aCuttings, lFlowShear);
			double lCritical = lSlip * Math.Max(0, Math.Cos(lAngle)) / (1 - MinTransportRatio);
			double lRolling = 0;
			if (aHole.Angle > BedAngle)
			{
				double lResist = ParticleWeight(aMud, aCuttings) * (BedFriction * Math.Sin(lAngle) + Math.Cos(lAngle));
				lRolling = SolveIncreasing(u => Drag(aMud, aCuttings, u, lFlowShear) - lResist);
				lCritical = Math.Max(lCritical, lRolling);
			}

			// The bed grows until the mean velocity over it reaches the rolling velocity.
			double lBed = 0;
			if (lRolling > 0 && aOperation.FlowRate / lArea < lRolling)
			{
				double lTarget = aOperation.FlowRate / lRolling;
				double lLow = 0, lHigh = aHole.OD;
				for (int i = 0; i < 100; i++)
				{
					double lMiddle = (lLow + lHigh) / 2;
					if (FlowArea(aHole.OD, aHole.ID, aHole.Eccentricity, lMiddle) > lTarget)
						lLow = lMiddle;
					else
						lHigh = lMiddle;
				}
				lBed = lLow;
			}

			double lOpenArea = FlowArea(aHole.OD, aHole.ID, aHole.Eccentricity, lBed);
			double lVelocity = aOperation.FlowRate / lOpenArea;
			double lRatio = Math.Max(0, Math.Min(1, 1 - lSlip * Math.Cos(lAngle) / lVelocity));

			// Suspended concentration from the cuttings feed and the transported mud flow; it cannot
			// exceed the packing of a bed.
			double lSolids = 1 - aCuttings.BedPorosity;
			double lFeed = aOperation.ROP * Math.PI / 4 * aOperation.BitSize * aOperation.BitSize;
			double lSuspended = lFeed > 0 ? Math.Min(lSolids, lFeed / (lFeed + aOperation.FlowRate * lRatio)) : 0;

			return new Output
			{
				MudVelocity = lVelocity,
				SettlingVelocity = lSlip,
				TransportRatio = lRatio * 100,
				BedHeight = lBed,
				MinFlowRate = lCritical * lArea,
				Concentration = (lSuspended * lOpenArea + lSolids * (lArea - lOpenArea)) / lArea
			};
		}

		/// <summary>Settling velocity of the cuttings in the mud at rest, m/s.</summary>
		public double SettlingVelocityNoFlow(Hole aHole, OperationMode aOperation, Mud aMud, Cuttings aCuttings)
		{
			return SettlingVelocity(aMud, aCuttings, 0);
		}

		/// <summary>
		/// Open flow area of an annulus: the hole circle minus the pipe and minus a cuttings bed on the
		/// low side, the pipe lying towards the low side by the eccentricity. Any consistent length unit.
		/// </summary>
		/// <param name="aOD">Hole diameter.</param>
		/// <param name="aID">Pipe outer diameter.</param>
		/// <param name="aEccentricity">Eccentricity, fraction of the largest possible offset.</param>
		/// <param name="aBedHeight">Bed height.</param>
		public static double FlowArea(double aOD, double aID, double aEccentricity, double aBedHeight)
		{
			double R = aOD / 2, r = aID / 2;
			return Math.PI * (R * R - r * r) - Segment(R, aBedHeight) + Segment(r, PipeBelowBed(R, r, aEccentricity, aBedHeight));
		}

		/// <summary>
		/// Hydraulic diameter 4A/P of the open flow area, P being the wetted hole wall, pipe wall and
		/// bed surface. Same arguments as <see cref="FlowArea"/>.
		/// </summary>
		public static double HydraulicDiameter(double aOD, double aID, double aEccentricity, double aBedHeight)
		{
			double R = aOD / 2, r = aID / 2;
			double h = Math.Max(0, Math.Min(2 * R, aBedHeight));
			double hp = PipeBelowBed(R, r, aEccentricity, h);
			double lPerimeter = R * (2 * Math.PI - 2 * Math.Acos((R - h) / R))
				+ 2 * Math.Sqrt(2 * R * h - h * h) - (r > 0 ? 2 * Math.Sqrt(Math.Max(0, 2 * r * hp - hp * hp)) : 0)
				+ (r > 0 ? r * (2 * Math.PI - 2 * Math.Acos((r - hp) / r)) : 0);
			return lPerimeter > 0 ? 4 * FlowArea(aOD, aID, aEccentricity, h) / lPerimeter : 0;
		}

		/// <summary>
		/// Root of a function by the secant method, started from the two given points.
		/// </summary>
		/// <param name="aFunction">The function.</param>
		/// <param name="aX0">First starting point.</param>
		/// <param name="aX1">Second starting point.</param>
		/// <param name="aTolerance">Stop when two successive points differ by less than this.</param>
		public static double Secant(Func<double, double> aFunction, double aX0, double aX1, double aTolerance)
		{
			double f0 = aFunction(aX0), f1 = aFunction(aX1);
			for (int i = 0; i < 100 && f1 != f0 && Math.Abs(aX1 - aX0) >= aTolerance; i++)
			{
				double x2 = aX1 - f1 * (aX1 - aX0) / (f1 - f0);
				aX0 = aX1;
				f0 = f1;
				aX1 = x2;
				f1 = aFunction(aX1);
			}
			return aX1;
		}

		/// <summary>Area of a circle segment of the given height.</summary>
		static double Segment(double aRadius, double aHeight)
		{
			double h = Math.Max(0, Math.Min(2 * aRadius, aHeight));
			return aRadius > 0 ? aRadius * aRadius * Math.Acos((aRadius - h) / aRadius) - (aRadius - h) * Math.Sqrt(2 * aRadius * h - h * h) : 0;
		}

		/// <summary>Height of the pipe part under the bed surface (0 to the pipe diameter).</summary>
		static double PipeBelowBed(double R, double r, double aEccentricity, double aBedHeight)
		{
			double lPipeBottom = -aEccentricity * (R - r) - r;
			return Math.Max(0, Math.Min(2 * r, -R + aBedHeight - lPipeBottom));
		}

		/// <summary>Wall shear rate of power-law slot flow, 12·V/Dh·(2n + 1)/(3n), 1/s.</summary>
		static double FlowShearRate(double aVelocity, double aHydraulicDiameter, double n)
		{
			return aHydraulicDiameter > 0 ? 12 * aVelocity / aHydraulicDiameter * (2 * n + 1) / (3 * n) : 0;
		}

		/// <summary>Submerged weight of one particle, N.</summary>
		static double ParticleWeight(Mud aMud, Cuttings aCuttings)
		{
			return Math.PI / 6 * Math.Pow(aCuttings.Size, 3) * (aCuttings.Density - aMud.Density) * G;
		}

		/// <summary>
		/// Drag force on one particle at the given relative velocity, N. The mud viscosity is taken at
		/// the combined shear rate of the flow and of the particle (v/d); the drag coefficient is that
		/// of Haider &amp; Levenspiel for non-spherical particles.
		/// </summary>
		static double Drag(Mud aMud, Cuttings aCuttings, double aVelocity, double aFlowShear)
		{
			double d = aCuttings.Size, phi = aCuttings.Sphericity;
			double lShear = Math.Sqrt(aFlowShear * aFlowShear + Math.Pow(aVelocity / d, 2));
			double lRe = aMud.Density * aVelocity * d / aMud.ApparentViscosity(lShear);
			double A = Math.Exp(2.3288 - 6.4581 * phi + 2.4486 * phi * phi);
			double B = 0.0964 + 0.5565 * phi;
			double C = Math.Exp(4.905 - 13.8944 * phi + 18.4222 * phi * phi - 10.2599 * phi * phi * phi);
			double D = Math.Exp(1.4681 + 12.2584 * phi - 20.7322 * phi * phi + 15.8855 * phi * phi * phi);
			double lCd = 24 / lRe * (1 + A * Math.Pow(lRe, B)) + C / (1 + D / lRe);
			return lCd * aMud.Density * aVelocity * aVelocity / 2 * Math.PI * d * d / 4;
		}

		/// <summary>
		/// Slip velocity at which the drag balances the submerged weight; zero when the mud holds the
		/// particle (drag of a vanishing velocity already exceeds the weight), m/s.
		/// </summary>
		static double SettlingVelocity(Mud aMud, Cuttings aCuttings, double aFlowShear)
		{
			double lWeight = ParticleWeight(aMud, aCuttings);
			return lWeight > 0 ? SolveIncreasing(v => Drag(aMud, aCuttings, v, aFlowShear) - lWeight) : 0;
		}

		/// <summary>Positive root of an increasing function by bisection; zero when it is positive near zero.</summary>
		static double SolveIncreasing(Func<double, double> aFunction)
		{
			double lLow = 1e-9, lHigh = 1;
			if (aFunction(lLow) >= 0)
				return 0;
			while (aFunction(lHigh) < 0 && lHigh < 1e6)
				lHigh *= 2;
			for (int i = 0; i < 100; i++)
			{
				double lMiddle = (lLow + lHigh) / 2;
				if (aFunction(lMiddle) < 0)
					lLow = lMiddle;
				else
					lHigh = lMiddle;
			}
			return (lLow + lHigh) / 2;
		}
	}
}
