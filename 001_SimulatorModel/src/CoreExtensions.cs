using System;
using System.Collections.Generic;
using System.Linq;

namespace SimulatorModel
{
	// Centralized access to ordered indexed collections.
	// This helper encapsulates logic for sequential interpolation across lists of items
	// and cumulative summation up to a specified argument value.
	public static class CoreExtensions
	{
		/// <summary>
		/// Returns the interpolated value at a specific argument (aSoughtFor) within a sorted list of items.
		/// Uses linear interpolation between adjacent items if the requested argument falls between
		/// aList.First and aList.Last. Returns 0 if the list is empty and boundary checking is disabled.
		/// </summary>
		/// <typeparam name="T">Item type.</typeparam>
		/// <param name="aList">Ordered list of items to interpolate over.</param>
		/// <param name="aArgument">Function selector for the argument/x-coordinate of type T.</param>
		/// <param name="aValue">Function selector for the value/y-coordinate of type T.</param>
		/// <param name="aSoughtFor">The desired argument point to locate and interpolate.</param>
		/// <param name="aUseBoundaryValues">If true, extends boundary values if the sought point is outside the range.</param>
		/// <returns>Interpolated value or boundary/zero value.</returns>
		public static double GetIntermediate<T>(this IList<T> aList, Func<T, double> aArgument, Func<T, double> aValue, double aSoughtFor, bool aUseBoundaryValues = false)
		{
			// This is the result when no item reaches the sought argument: the last value, or 0
			// for an empty list of reference-type items.
			double lResult = aList.LastOrDefault() != null ? aValue(aList.LastOrDefault()) : 0;

			// With boundary values on, a sought argument at or before the first argument returns
			// the first value as is. At or after the last argument, it returns the last value as
			// is.
			if (aUseBoundaryValues && aList.FirstOrDefault() != null && aArgument(aList.FirstOrDefault()) >= aSoughtFor)
				return aValue(aList.FirstOrDefault());
			if (aUseBoundaryValues && aList.LastOrDefault() != null && aArgument(aList.LastOrDefault()) <= aSoughtFor)
				return aValue(aList.LastOrDefault());

			// Arguments must ascend. The first item at or above the sought argument and the item
			// before it bound the interval.
			for (int i = 1; i < aList.Count; i++)
			{
				if (aArgument(aList[i]) >= aSoughtFor)
				{
					var lBeforeValue = aValue(aList[i - 1]);
					var lAfterValue = aValue(aList[i]);
					lResult = CalcLibrary.Interpolation.Calculator.Linear(aArgument(aList[i - 1]), lBeforeValue, aArgument(aList[i]), lAfterValue, aSoughtFor);
					break;
				}
			}
			return lResult;
		}

		/// <summary>
		/// Sums cumulative values from an ordered list up to a specific argument boundary.
		/// If the boundary point falls between two items, uses linear interpolation.
		/// </summary>
		/// <typeparam name="T">Item type.</typeparam>
		/// <param name="aList">Ordered list of items.</param>
		/// <param name="aArgument">Function selector for the argument/x-coordinate of type T.</param>
		/// <param name="aValue">Function selector for the value/y-coordinate of type T.</param>
		/// <param name="aUpTo">The argument limit up to which values are summed.</param>
		/// <returns>Cumulative sum up to aUpTo.</returns>
		public static double Sum<T>(this IList<T> aList, Func<T, double> aArgument, Func<T, double> aValue, double aUpTo)
		{
			// Each value counts as the amount of the interval ending at its argument, and the
			// first interval starts at 0. Example: items (100, 10) and (200, 10) summed up to 150
			// give 10 + (150 - 100) / (200 - 100) * 10 = 15.
			double lResult = 0;
			double lBefore = 0;
			foreach (var item in aList)
			{
				if (aArgument(item) <= aUpTo)
					lResult += aValue(item);
				else
				{
					// Only the share of the crossing interval that lies below aUpTo is added, then
					// summing stops.
					lResult += (aUpTo - lBefore) / (aArgument(item) - lBefore) * aValue(item);
					break;
				}
				lBefore = aArgument(item);
			}
			return lResult;
		}
	}
}
