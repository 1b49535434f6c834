using System;
using System.Collections.Generic;
using System.Linq;

// ReSharper disable once CheckNamespace
namespace TallaRen.GalvoLor
{
    /// <summary>
    /// Sequence helpers found from every SDK namespace before any using: ForEach hands on to
    /// System.Interactive, so that files importing MoreLinq (which has a ForEach too) or no LINQ
    /// namespace at all bind to one ForEach; SingleOrFallback is in neither package.
    /// </summary>
    internal static class EnumerableEx
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            global::System.Linq.EnumerableEx.ForEach(source, action);
        }

        public static void ForEach<T>(this IEnumerable<T> source, Action<T, int> action)
        {
            global::System.Linq.EnumerableEx.ForEach(source, action);
        }

        /// <summary>
        /// The only element, or the fallback's value when there is none; more than one throws.
        /// </summary>
        public static T SingleOrFallback<T>(this IEnumerable<T> source, Func<T> fallback)
        {
            var items = source.Take(2).ToList();
            return items.Count == 0 ? fallback() : items.Single();
        }
    }
}
