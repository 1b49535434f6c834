using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace TallaRen.ArmoGet.ArmoLib.LinqEx
{
    public static partial class LinqEx
    {
        /// <summary>
        /// A name of the prefix that none of the items has: the prefix itself when it is free (unless
        /// a number is always wanted), else the prefix with the smallest free number, e.g. "Reader 2".
        /// </summary>
        public static string GenerateNewUniqueName<T>(this IEnumerable<T> items, Func<T, string> nameSelector, string prefix, bool alwaysAddNumber)
        {
            var names = new HashSet<string>(items.Select(nameSelector));
            if (!alwaysAddNumber && !names.Contains(prefix))
            {
                return prefix;
            }

            var number = 1;
            while (names.Contains(string.Format(CultureInfo.InvariantCulture, "{0} {1}", prefix, number)))
            {
                number++;
            }

            return string.Format(CultureInfo.InvariantCulture, "{0} {1}", prefix, number);
        }

        /// <summary>
        /// The items until the stop condition holds; the condition is asked before every count-th item
        /// (the first included).
        /// </summary>
        public static IEnumerable<T> DoStopRequestEvery<T>(this IEnumerable<T> items, int count, Func<T, bool> stopRequested)
        {
            var index = 0;
            foreach (var item in items)
            {
                if (index++ % count == 0 && stopRequested(item))
                {
                    yield break;
                }

                yield return item;
            }
        }
    }
}
