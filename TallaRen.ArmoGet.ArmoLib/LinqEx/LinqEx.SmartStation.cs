using System;

namespace TallaRen.ArmoGet.ArmoLib.LinqEx
{
    public static partial class LinqEx
    {
        /// <summary>
        /// Runs the action on the value unless the value is null.
        /// </summary>
        public static void IfNotNull<T>(this T value, Action<T> action)
        {
            if (value != null)
            {
                action(value);
            }
        }
    }
}
