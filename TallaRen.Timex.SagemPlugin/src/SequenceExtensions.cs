using System;
using System.Collections.Generic;
using TallaRen.ArmoGet.ArmoLib.LinqEx;

namespace TallaRen.Timex.SagemPlugin
{
    /// <summary>
    /// Sequence helpers found from every namespace of the plugin before any using: ForEach hands on to
    /// System.Interactive, so that files importing MoreLinq (which has one too) bind to one; Return (the
    /// selector's result, or the default for null: LinqEx's IfNotNull) reaches files that do not import
    /// LinqEx.
    /// </summary>
    internal static class SequenceExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            global::System.Linq.EnumerableEx.ForEach(source, action);
        }

        public static TResult Return<T, TResult>(this T value, Func<T, TResult> selector)
        {
            return value.IfNotNull(selector);
        }
    }
}
