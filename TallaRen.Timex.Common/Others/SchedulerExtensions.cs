using System;
using System.Reactive.Concurrency;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace TallaRen.Timex.Common.Others
{
    public static class SchedulerExtensions
    {
        /// <summary>
        /// Runs the action on the scheduler and waits until it has run; what it throws is thrown here.
        /// </summary>
        public static void Wait(this IScheduler scheduler, Action action)
        {
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                scheduler.Schedule(() =>
                {
                    try
                    {
                        action();
                    }
                    catch (Exception exception)
                    {
                        error = exception;
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
            }

            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }
    }
}
