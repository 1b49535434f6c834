using System.Collections.Generic;

namespace TallaRen.Timex.Common.Others
{
    public static partial class CommonStatic
    {
        /// <summary>
        /// A sequence of the one item.
        /// </summary>
        public static IEnumerable<T> ToIEnumerable<T>(T item)
        {
            yield return item;
        }
    }
}
