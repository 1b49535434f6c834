using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace TallaRen.ArmoGet.ArmoLib.LinqEx
{
    /// <summary>
    /// Enumeration and enum helpers shared by the parts.
    /// </summary>
    public static class LinqEx
    {
        /// <summary>
        /// Runs the action on the value and returns the value.
        /// </summary>
        public static T Do<T>(this T value, Action<T> action)
        {
            action(value);
            return value;
        }

        /// <summary>
        /// Runs the action on the value unless the value is null.
        /// </summary>
        public static void DoIfNotNull<T>(this T value, Action<T> action)
            where T : class
        {
            if (value != null)
            {
                action(value);
            }
        }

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
        /// Whether the value equals any of the given ones.
        /// </summary>
        public static bool IsAny<T>(this T value, params T[] values)
        {
            return Array.IndexOf(values, value) >= 0;
        }

        /// <summary>
        /// Runs the action on the value; an exception it throws goes to onError, or is dropped when
        /// there is none.
        /// </summary>
        public static void SafelyDoAction<T>(this T value, Action<T> action, Action<Exception> onError = null)
        {
            try
            {
                action(value);
            }
            catch (Exception exception)
            {
                onError?.Invoke(exception);
            }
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

        /// <summary>
        /// The getter's value, or the type's default when the getter throws.
        /// </summary>
        public static TResult SafelyGetValue<T, TResult>(this T value, Func<T, TResult> getter)
        {
            return value.SafelyGetValue(getter, default(TResult));
        }

        /// <summary>
        /// A sequence of the one value.
        /// </summary>
        public static IEnumerable<T> Return<T>(this T value)
        {
            yield return value;
        }

        /// <summary>
        /// The value, then what next gives for it, and so on until next gives null (for example a
        /// node and its parents up to the root).
        /// </summary>
        public static IEnumerable<T> Expand<T>(this T value, Func<T, T> next)
            where T : class
        {
            for (var item = value; item != null; item = next(item))
            {
                yield return item;
            }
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

        /// <summary>
        /// The items of the first sequence whose key no item of the second has (each side with its own key).
        /// </summary>
        public static IEnumerable<TFirst> ExceptBy<TFirst, TSecond, TKey>(this IEnumerable<TFirst> first, IEnumerable<TSecond> second,
            Func<TFirst, TKey> firstKeySelector, Func<TSecond, TKey> secondKeySelector)
        {
            var keys = new HashSet<TKey>(second.Select(secondKeySelector));
            return first.Where(item => !keys.Contains(firstKeySelector(item)));
        }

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
        /// The values of the enum, ordered by value (the order of declaration where the members are numbered in it).
        /// </summary>
        public static IEnumerable<T> GetEnumValues<T>()
        {
            return Enum.GetValues(typeof(T)).Cast<T>();
        }

        /// <summary>
        /// The values of the enum that are not marked [Obsolete], in declaration order.
        /// </summary>
        public static IEnumerable<T> GetEnumNotObsoleteValues<T>()
            where T : struct
        {
            return typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(field => !field.IsDefined(typeof(ObsoleteAttribute), false))
                .Select(field => (T) field.GetValue(null))
                .ToList();
        }

        /// <summary>
        /// The value of the enum that the text names; other text throws ArgumentException.
        /// </summary>
        public static T Parse<T>(this string value)
            where T : struct
        {
            return (T) Enum.Parse(typeof(T), value);
        }

        /// <summary>
        /// The member's attribute of the type (inherited ones too), or null when it has none.
        /// </summary>
        public static T GetAttribute<T>(this MemberInfo member)
            where T : Attribute
        {
            return member.GetCustomAttributes(typeof(T), true).OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// The task's result, or OperationCanceledException as soon as the token is cancelled; the
        /// task itself runs on.
        /// </summary>
        public static async Task<T> WithWaitCancellation<T>(this Task<T> task, CancellationToken token)
        {
            var cancelled = new TaskCompletionSource<bool>();
            using (token.Register(() => cancelled.TrySetResult(true)))
            {
                if (await Task.WhenAny(task, cancelled.Task).ConfigureAwait(false) != task)
                {
                    throw new OperationCanceledException(token);
                }
            }

            return await task.ConfigureAwait(false);
        }
    }
}
