using System;
using System.Collections.Generic;

namespace TallaRen.ArmoGet.ArmoLib.LinqEx
{
    public static partial class LinqEx
    {
        /// <summary>
        /// A sequence of the one value.
        /// </summary>
        public static IEnumerable<T> Return<T>(this T value)
        {
            yield return value;
        }

        /// <summary>
        /// The value, then what next gives for it, and so on until next gives null (for example a
        /// node and its parents up to the root).
        /// </summary>
        public static IEnumerable<T> Expand<T>(this T value, Func<T, T> next)
            where T : class
        {
            for (var item = value; item != null; item = next(item))
            {
                yield return item;
            }
        }
    }
}
