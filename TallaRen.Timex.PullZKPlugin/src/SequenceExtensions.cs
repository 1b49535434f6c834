using System;
using System.Collections.Generic;
using System.Linq;
using TallaRen.ArmoGet.ArmoLib.LinqEx;

namespace TallaRen.Timex.PullZKPlugin
{
    /// <summary>
    /// Sequence helpers found from every namespace of the plugin before any using: ForEach and
    /// ToHashSet hand on to System.Interactive and the framework, so that files importing MoreLinq
    /// (which has both too) bind to one of each; Do, Expand and ToIEnumerable reach files that
    /// import neither LinqEx nor System.Linq.
    /// </summary>
    internal static class SequenceExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            global::System.Linq.EnumerableEx.ForEach(source, action);
        }

        public static HashSet<T> ToHashSet<T>(this IEnumerable<T> source)
        {
            return new HashSet<T>(source);
        }

        public static IEnumerable<T> Do<T>(this IEnumerable<T> source, Action<T> action)
        {
            return global::System.Linq.EnumerableEx.Do(source, action);
        }

        public static IEnumerable<T> Expand<T>(this T value, Func<T, T> next)
            where T : class
        {
            return LinqEx.Expand(value, next);
        }

        /// <summary>
        /// The flags set in a flags value, each as a value of the enum; a value that is no
        /// combination of flags gives itself.
        /// </summary>
        public static IEnumerable<Enum> ToIEnumerable(this Enum value)
        {
            var flags = Enum.GetValues(value.GetType()).Cast<Enum>()
                .Where(item => Convert.ToInt64(item) != 0 && value.HasFlag(item)).ToList();
            return flags.Count > 0 ? flags : new List<Enum> { value };
        }
    }
}
