using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace CalcLibrary.WellSurvey
{
	/// <summary>
	/// One deviation survey station: measured depth (m), inclination and azimuth (degrees).
	/// </summary>
	public interface ISurvey
	{
		/// <summary>Measured depth, m.</summary>
		double Depth { get; }
		/// <summary>Inclination from vertical, degrees.</summary>
		double Angle { get; set; }
		/// <summary>Azimuth from north, degrees.</summary>
		double Azimuth { get; set; }
	}

	/// <summary>
	/// Well path from a deviation survey by the minimum curvature method. The path is tied in at
	/// the surface (MD 0), vertical; below the last station it goes straight on.
	/// </summary>
	public static class Calculator
	{
		/// <summary>TVD gained from MD <paramref name="aTop"/> to MD aTop + <paramref name="aLength"/>, m.</summary>
		public static double VerticalDisplacement(IList aPath, double aTop, double aLength)
		{
			return Position(aPath, aTop + aLength)[2] - Position(aPath, aTop)[2];
		}

		/// <summary>Horizontal distance between the points at MD <paramref name="aTop"/> and aTop + <paramref name="aLength"/>, m.</summary>
		public static double HorizontalDisplacement(IList aPath, double aTop, double aLength)
		{
			double[] a = Position(aPath, aTop), b = Position(aPath, aTop + aLength);
			return Math.Sqrt((b[0] - a[0]) * (b[0] - a[0]) + (b[1] - a[1]) * (b[1] - a[1]));
		}

		/// <summary>Sets the inclination and azimuth of <paramref name="aPoint"/> at its depth, interpolated between the stations.</summary>
		public static void CalcIntermediatePoint(IList aPath, ISurvey aPoint)
		{
			var s = Station(Stations(aPath), aPoint.Depth);
			aPoint.Angle = s[1];
			aPoint.Azimuth = s[2];
		}

		static List<double[]> Stations(IList aPath)
		{
			var list = aPath.Cast<ISurvey>().Select(t => new[] { t.Depth, t.Angle, t.Azimuth }).OrderBy(t => t[0]).ToList();
			if (list.Count == 0 || list[0][0] > 0)
				list.Insert(0, new[] { 0, 0, list.Count > 0 ? list[0][2] : 0 });
			return list;
		}

		/// <summary>MD, inclination and azimuth at a depth; linear between stations.</summary>
		static double[] Station(List<double[]> aStations, double aMD)
		{
			int i = aStations.FindLastIndex(t => t[0] <= aMD);
			if (i < 0) i = 0;
			if (i == aStations.Count - 1) return new[] { aMD, aStations[i][1], aStations[i][2] };
			double[] a = aStations[i], b = aStations[i + 1];
			double k = (aMD - a[0]) / (b[0] - a[0]);
			double dAz = b[2] - a[2];
			if (dAz > 180) dAz -= 360; else if (dAz < -180) dAz += 360;
			return new[] { aMD, a[1] + k * (b[1] - a[1]), a[2] + k * dAz };
		}

		/// <summary>North, east and vertical coordinates (m) at a measured depth.</summary>
		static double[] Position(IList aPath, double aMD)
		{
			var st = Stations(aPath);
			double n = 0, e = 0, v = 0;
			double[] prev = st[0];
			for (int i = 1; i <= st.Count; i++)
			{
				double[] next = i < st.Count && st[i][0] < aMD ? st[i] : Station(st, aMD);
				Step(prev, next, ref n, ref e, ref v);
				if (next[0] >= aMD) break;
				prev = next;
			}
			return new[] { n, e, v };
		}

		/// <summary>Minimum curvature step between two stations.</summary>
		static void Step(double[] a, double[] b, ref double n, ref double e, ref double v)
		{
			double dMD = b[0] - a[0];
			if (dMD <= 0) return;
			double i1 = Converter.Angle.Degree_To_Radian(a[1]), i2 = Converter.Angle.Degree_To_Radian(b[1]);
			double a1 = Converter.Angle.Degree_To_Radian(a[2]), a2 = Converter.Angle.Degree_To_Radian(b[2]);
			double cosDL = Math.Cos(i2 - i1) - Math.Sin(i1) * Math.Sin(i2) * (1 - Math.Cos(a2 - a1));
			double dl = Math.Acos(Math.Max(-1, Math.Min(1, cosDL)));
			double rf = dl < 1e-9 ? 1 : 2 / dl * Math.Tan(dl / 2);
			n += dMD / 2 * (Math.Sin(i1) * Math.Cos(a1) + Math.Sin(i2) * Math.Cos(a2)) * rf;
			e += dMD / 2 * (Math.Sin(i1) * Math.Sin(a1) + Math.Sin(i2) * Math.Sin(a2)) * rf;
			v += dMD / 2 * (Math.Cos(i1) + Math.Cos(i2)) * rf;
		}
	}
}
