using System;
using System.Threading;
using System.Threading.Tasks;

namespace TallaRen.ArmoGet.ArmoLib.LinqEx
{
    public static partial class LinqEx
    {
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
        /// Whether the value equals any of the given ones.
        /// </summary>
        public static bool IsAny<T>(this T value, params T[] values)
        {
            return Array.IndexOf(values, value) >= 0;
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
