using System;
using System.Collections.Generic;

namespace TallaRen.Timex.Shared.CommonClasses
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// The object, then what the selector gives for it, and so on until the selector gives null;
        /// for example a node and its parents up to the root.
        /// </summary>
        public static IEnumerable<T> Expand<T>(this T item, Func<T, T> selector)
            where T : class
        {
            for (var current = item; current != null; current = selector(current))
            {
                yield return current;
            }
        }
    }
}
