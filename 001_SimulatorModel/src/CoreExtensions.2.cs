/*
 * Provides two list helpers that treat each item as a point with an argument and a value. One
 * looks up the value at a given argument, the other accumulates values up to an argument and
 * prorates the item that crosses it. Both expect the items to be ordered by ascending argument.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SimulatorModel
{
    public static class CoreExtensions
    {
        /// <summary>
        /// Starts from the last item's value, which is also the result when the sought argument
        /// lies past the end. Otherwise it takes the first pair whose upper argument reaches the
        /// sought one and passes both points to Linear; for example, arguments 0 and 100 with a
        /// sought value of 25. With aUseBoundaryValues set, arguments at or beyond either end
        /// return that end's value directly.
        /// </summary>
        public static double GetIntermediate<T>(this IList<T> aList, Func<T, double> aArgument,
            Func<T, double> aValue, double aSoughtFor, bool aUseBoundaryValues = false)
        {
            var res = aList.LastOrDefault() == null ? 0 : aValue(aList.LastOrDefault());

            if (aUseBoundaryValues && aList.FirstOrDefault() != null && aArgument(aList.FirstOrDefault()) >= aSoughtFor)
                return aValue(aList.FirstOrDefault());

            if (aUseBoundaryValues && aList.LastOrDefault() != null && aArgument(aList.LastOrDefault()) <= aSoughtFor)
                return aValue(aList.LastOrDefault());

            for (int i = 1; i < aList.Count; i++)
                if (aArgument(aList[i]) >= aSoughtFor)
                {
                    var v1 = aValue(aList[i - 1]);
                    var v2 = aValue(aList[i]);
                    res = CalcLibrary.Interpolation.Calculator.Linear(aArgument(aList[i - 1]),
                        v1, aArgument(aList[i]), v2, aSoughtFor);
                    break;
                }

            return res;
        }

        /// <summary>
        /// Adds the full value of every item whose argument is within aUpTo. For the first item
        /// beyond it, it adds a share scaled by where aUpTo falls since the previous argument,
        /// which starts at 0. For example, items (100, 5) and (300, 8) with aUpTo 200 give 5 + 0.5
        /// × 8 = 9.
        /// </summary>
        public static double Sum<T>(this IList<T> aList, Func<T, double> aArgument,
            Func<T, double> aValue, double aUpTo)
        {
            double res = 0;

            var prevArg = 0d;
            foreach (var item in aList)
                if (aArgument(item) <= aUpTo)
                {
                    res += aValue(item);
                    prevArg = aArgument(item);
                }
                else
                {
                    res += ((aUpTo - prevArg) / (aArgument(item) - prevArg)) * aValue(item);
                    break;
                }

            return res;
        }
    }
}
