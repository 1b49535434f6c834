using System;
using System.Reactive.Concurrency;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace TallaRen.Timex.Common.Others
{
    public static class SchedulerExtensions
    {
        /// <summary>
        /// Runs the action on the scheduler's thread and waits until it is done; its exception is
        /// thrown here. Not to be called from the scheduler's own thread.
        /// </summary>
        public static void Wait(this EventLoopScheduler scheduler, Action action)
        {
            using (var done = new ManualResetEventSlim())
            {
                ExceptionDispatchInfo error = null;
                scheduler.Schedule(() =>
                {
                    try
                    {
                        action();
                    }
                    catch (Exception exception)
                    {
                        error = ExceptionDispatchInfo.Capture(exception);
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
                error?.Throw();
            }
        }
    }
}
