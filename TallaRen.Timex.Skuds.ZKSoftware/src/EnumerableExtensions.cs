using System;
using System.Collections.Generic;
using System.Linq;

namespace TallaRen.Timex.Skuds.ZKSoftware
{
    /// <summary>
    /// The files of this part import both System.Linq (with System.Interactive) and MoreLinq, whose
    /// ForEach would be ambiguous; an extension of the enclosing namespace is found before them and
    /// hands on to System.Interactive's.
    /// </summary>
    internal static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            EnumerableEx.ForEach(source, action);
        }
    }
}
