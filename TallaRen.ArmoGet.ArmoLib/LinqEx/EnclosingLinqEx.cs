using System.Collections.Generic;
using System.Linq;

namespace TallaRen
{
    /// <summary>
    /// LinqEx members that the code calls without importing LinqEx (as the Lenel plugin's reader does,
    /// where System.Interactive cannot be imported beside MoreLinq): declared in the namespace that
    /// encloses all the product's code.
    /// </summary>
    public static class EnclosingLinqEx
    {
        /// <summary>
        /// True when the sequence has no element.
        /// </summary>
        public static bool IsEmpty<T>(this IEnumerable<T> source)
        {
            return !source.Any();
        }
    }
}
