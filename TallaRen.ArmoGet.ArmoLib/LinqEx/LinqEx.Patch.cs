using System;
using System.Collections.Generic;
using System.Linq;

namespace TallaRen.ArmoGet.ArmoLib.LinqEx
{
    public static partial class LinqEx
    {
        /// <summary>
        /// The items of the first sequence whose key no item of the second has (each side with its own key).
        /// </summary>
        public static IEnumerable<TFirst> ExceptBy<TFirst, TSecond, TKey>(this IEnumerable<TFirst> first, IEnumerable<TSecond> second,
            Func<TFirst, TKey> firstKeySelector, Func<TSecond, TKey> secondKeySelector)
        {
            var keys = new HashSet<TKey>(second.Select(secondKeySelector));
            return first.Where(item => !keys.Contains(firstKeySelector(item)));
        }
    }
}
