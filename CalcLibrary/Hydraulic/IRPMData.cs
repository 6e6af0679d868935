using System;
using System.Collections.Generic;

namespace CalcLibrary.Hydraulic
{
	/// <summary>
	/// Rotational viscometer dial readings at the six standard speeds (rpm).
	/// </summary>
	public interface IRPMData
	{
		double R600 { get; set; }
		double R300 { get; set; }
		double R200 { get; set; }
		double R100 { get; set; }
		double R6 { get; set; }
		double R3 { get; set; }
	}

	/// <summary>
	/// Access to the readings of an <see cref="IRPMData"/> by speed.
	/// </summary>
	public static class RPMDataExt
	{
		/// <summary>Reading at the given speed (600, 300, 200, 100, 6 or 3 rpm).</summary>
		public static double Get(this IRPMData aData, int aRPM)
		{
			switch (aRPM)
			{
				case 600: return aData.R600;
				case 300: return aData.R300;
				case 200: return aData.R200;
				case 100: return aData.R100;
				case 6: return aData.R6;
				case 3: return aData.R3;
				default: throw new ArgumentOutOfRangeException(nameof(aRPM));
			}
		}

		/// <summary>Sets the reading at the given speed (600, 300, 200, 100, 6 or 3 rpm).</summary>
		public static void Set(this IRPMData aData, int aRPM, double aValue)
		{
			switch (aRPM)
			{
				case 600: aData.R600 = aValue; break;
				case 300: aData.R300 = aValue; break;
				case 200: aData.R200 = aValue; break;
				case 100: aData.R100 = aValue; break;
				case 6: aData.R6 = aValue; break;
				case 3: aData.R3 = aValue; break;
				default: throw new ArgumentOutOfRangeException(nameof(aRPM));
			}
		}
	}

	/// <summary>
	/// Plain set of viscometer readings.
	/// </summary>
	public class RPMData : IRPMData
	{
		/// <summary>The standard viscometer speeds, rpm.</summary>
		public static readonly int[] RPMs = new int[] { 600, 300, 200, 100, 6, 3 };

		public double R600 { get; set; }
		public double R300 { get; set; }
		public double R200 { get; set; }
		public double R100 { get; set; }
		public double R6 { get; set; }
		public double R3 { get; set; }

		/// <summary>Copies all readings from <paramref name="aFrom"/> to <paramref name="aTo"/>.</summary>
		public static void Write(IRPMData aFrom, IRPMData aTo)
		{
			foreach (var rpm in RPMs)
				aTo.Set(rpm, aFrom.Get(rpm));
		}
	}

	/// <summary>
	/// Flow regime of a hydraulic section.
	/// </summary>
	public enum FlowType
	{
		Undefined,
		Unknown,
		Laminar,
		Laminar_Turbulent,
		Turbulent,
		Mixed,
		Complicated,
		HighFlowRate,
		OilBase,
		Start,
		UnCertan
	}
}
