using System;

namespace TallaRen.ArmoGet.ArmoLib.LinqEx
{
    public static partial class LinqEx
    {
        /// <summary>
        /// The getter's value, or the type's default when the getter throws.
        /// </summary>
        public static TResult SafelyGetValue<T, TResult>(this T value, Func<T, TResult> getter)
        {
            return value.SafelyGetValue(getter, default(TResult));
        }
    }
}
