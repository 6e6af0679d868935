namespace CalcLibrary.TemperatureGradient
{
	/// <summary>One interval of a geothermal profile: its bottom TVD (m) and gradient (°C/m).</summary>
	public interface IDataPoint
	{
		double Depth { get; }
		double Gradient { get; }
	}

	/// <summary>A geothermal profile: intervals ordered by depth, starting at InitialDepth with InitialTemperature.</summary>
	public interface IDataSource
	{
		int Count { get; }
		IDataPoint this[int Index] { get; }
		double InitialTemperature { get; }
		double InitialDepth { get; }
	}

	/// <summary>Formation temperature from a geothermal gradient profile.</summary>
	public static class Calculator
	{
		/// <summary>
		/// Temperature (°C) at TVD <paramref name="aDepth"/> (m): the initial temperature plus each
		/// interval's gradient times the part of it above the depth; below the last interval its
		/// gradient goes on. Above the initial depth the temperature is
		/// <paramref name="aTemperatureAbove"/>, or the initial temperature when none is given.
		/// </summary>
		public static double GetTemperatureAtDepth(this IDataSource aSource, double aDepth, double? aTemperatureAbove = null)
		{
			double top = aSource.InitialDepth, t = aSource.InitialTemperature;
			if (aDepth < top)
				return aTemperatureAbove ?? t;
			for (int i = 0; i < aSource.Count; i++)
			{
				IDataPoint p = aSource[i];
				double bottom = i == aSource.Count - 1 ? System.Math.Max(p.Depth, aDepth) : p.Depth;
				t += p.Gradient * (System.Math.Min(bottom, aDepth) - top);
				if (aDepth <= bottom) break;
				top = bottom;
			}
			return t;
		}
	}
}
