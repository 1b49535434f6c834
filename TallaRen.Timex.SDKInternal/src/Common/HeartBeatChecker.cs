/*
 * Tracks when each session last made a call and reports the sessions that have been silent for
 * more than ten minutes. Update stamps a session with the UTC time. UpdateFunction stamps it both
 * before and after running the work on an audit unit of work, so a long call does not age the
 * session. A timer checks once a minute, removes the stale sessions and raises OnDied for each of
 * them on a thread-pool thread.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.SDKInternal.Interfaces;

namespace TallaRen.Timex.SDKInternal.Common
{
    /// <summary>
    /// Keeps each session alive while it makes calls; a session silent for longer than the timeout is declared
    /// dead. A call runs on an audit unit of work of its user.
    /// </summary>
    public sealed class HeartBeatChecker : IHeartBeatChecker, IDisposable
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromMinutes(10);

        private readonly ConcurrentDictionary<string, DateTime> lastSeen = new ConcurrentDictionary<string, DateTime>();
        private readonly Timer timer;

        public HeartBeatChecker()
        {
            // The first check runs a minute after construction and then every minute, so a session
            // is reported between ten and about eleven minutes after its last stamp.
            this.timer = new Timer(_ => this.RemoveDead(), null, TimeSpan.FromMinutes(1), TimeSpan.FromMinutes(1));
        }

        public event Action<string> OnDied;

        public void Update(string session)
        {
            this.lastSeen[session] = DateTime.UtcNow;
        }

        public T UpdateFunction<T>(string session, string userName, Func<TimexUnitOfWork, T> func)
        {
            this.Update(session);
            try
            {
                using (var uow = TimexUnitOfWork.CreateAuditTimexUnitOfWork(userName))
                    return func(uow);
            }
            finally
            {
                // Stamping again in finally counts the end of the call even when the work throws.
                this.Update(session);
            }
        }

        public void UpdateFunction(string session, string userName, Action<TimexUnitOfWork> action)
        {
            this.UpdateFunction<object>(session, userName, uow =>
            {
                action(uow);
                return null;
            });
        }

        public void Remove(string session)
        {
            this.lastSeen.TryRemove(session, out _);
        }

        public void Dispose()
        {
            this.timer.Dispose();
        }

        private void RemoveDead()
        {
            var limit = DateTime.UtcNow - Timeout;
            // The stale keys are copied to a list before any removal, so the dictionary is not
            // changed while the query runs over it.
            foreach (var session in this.lastSeen.Where(item => item.Value < limit).Select(item => item.Key).ToList())
            {
                this.Remove(session);
                this.OnDied?.Invoke(session);
            }
        }
    }
}
