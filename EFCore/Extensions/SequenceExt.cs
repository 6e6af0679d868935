using System;
using System.Collections.Generic;
using System.Linq;

namespace EFCore
{
	/// <summary>Neighbours and nearest items in a sequence.</summary>
	public static class SequenceExt
	{
		/// <summary>The item before <paramref name="aItem"/> in <paramref name="aItems"/>, or null when it is the first or not there.</summary>
		public static T Previous<T>(this IEnumerable<T> aItems, T aItem) where T : class
		{
			T previous = null;
			foreach (var item in aItems)
			{
				if (ReferenceEquals(item, aItem))
					return previous;
				previous = item;
			}
			return null;
		}

		/// <summary>The item whose <paramref name="aKey"/> is nearest <paramref name="aValue"/>, or null when there are none.</summary>
		public static T ClosestTo<T>(this IEnumerable<T> aItems, Func<T, double> aKey, double aValue) where T : class
		{
			return aItems.OrderBy(t => Math.Abs(aKey(t) - aValue)).FirstOrDefault();
		}
	}
}
