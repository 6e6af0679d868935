using System;
using System.Collections.Generic;
using System.Linq;

namespace CalcLibrary
{
	/// <summary>Weighted averages over a sequence.</summary>
	public static class WeightedAverage
	{
		/// <summary>
		/// The average of <paramref name="aValue"/> weighted by <paramref name="aWeight"/>; 0 when the
		/// weights add up to 0. Example: 100 m of 100 mm and 300 m of 80 mm give 85 mm.
		/// </summary>
		public static double GetWeightedAvg<T>(this IEnumerable<T> aItems, Func<T, double> aWeight, Func<T, double> aValue)
		{
			double lWeight = aItems.Sum(aWeight);
			return lWeight == 0 ? 0 : aItems.Sum(t => aWeight(t) * aValue(t)) / lWeight;
		}
	}
}
