using System;
using System.Text;

namespace TallaRen.ArmoGet.ArmoLib.LinqEx
{
    public static partial class LinqEx
    {
        /// <summary>
        /// The selector's result for the value, or the result type's default when the value is
        /// null.
        /// </summary>
        public static TResult IfNotNull<T, TResult>(this T value, Func<T, TResult> selector)
        {
            return value == null ? default(TResult) : selector(value);
        }

        /// <summary>
        /// Runs an append step on the builder (the step itself decides whether to append);
        /// a missing builder stays missing.
        /// </summary>
        public static StringBuilder IfNotEmpty(this StringBuilder builder, Func<StringBuilder, StringBuilder> append)
        {
            return builder == null ? null : append(builder);
        }

        /// <summary>
        /// The getter's result for the value, or the default value when the getter throws; the
        /// exception goes to onError when one is given.
        /// </summary>
        public static TResult SafelyGetValue<T, TResult>(this T value, Func<T, TResult> getter, TResult defaultValue, Action<Exception> onError = null)
        {
            try
            {
                return getter(value);
            }
            catch (Exception exception)
            {
                onError?.Invoke(exception);
                return defaultValue;
            }
        }
    }
}
