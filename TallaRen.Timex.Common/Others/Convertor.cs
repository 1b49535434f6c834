using System;

namespace TallaRen.Timex.Common.Others
{
    /// <summary>
    /// Conversions and comparisons of values.
    /// </summary>
    public static class Convertor
    {
        /// <summary>
        /// The later of the two times.
        /// </summary>
        public static DateTime Max(DateTime first, DateTime second)
        {
            return first > second ? first : second;
        }
    }
}
