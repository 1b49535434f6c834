/*
 * Shares one Listener per server address among all subscribers and filters its events per
 * controller. Publish().RefCount() makes the first subscription start the listener and the last
 * disposal stop it. Stopping runs Unsubscribe and drops the cached entry, so the next request
 * builds a new Listener.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using TallaRen.GalvoLor.Common;
using TallaRen.GalvoLor.Communication.Realtime.Interfaces;
using TallaRen.GalvoLor.Data;
using Gurock.SmartInspect;

namespace TallaRen.GalvoLor.Communication.Realtime
{
    public sealed class RealtimeManager : IListenerManager<RealtimeConnectionProperties, Event>
    {
        #region internal

        /// <summary>
        /// Read only when a Listener is created, so a later change does not reach listeners already
        /// cached.
        /// </summary>
        internal Session? LogSession { private get; set; }

        #endregion

        #region private

        private readonly ReaderWriterLockSlim locker = new ReaderWriterLockSlim();
        private readonly Dictionary<string, IObservable<Event>> observers = new Dictionary<string, IObservable<Event>>();

        #endregion

        public IObservable<Event> GetRealtimeObserver(RealtimeConnectionProperties settings)
        {
            var id = ResolveId(settings);

            using (locker.GetWriteLock())
            {
                if (!observers.TryGetValue(id, out var observer))
                {
                    observer = new Listener(settings, () => Unsubscribe(id), LogSession).Publish().RefCount();
                    observers.Add(id, observer);
                }

                // Controllers on one server address share the stream, and each caller sees only
                // events with its own ControllerNumber.
                return observer.Where(item => item.ControllerNumber == settings.ControllerNumber);
            }
        }

        /// <summary>
        /// The key is the server IP and port joined by a colon; the controller number is not part
        /// of it.
        /// </summary>
        public string ResolveId(RealtimeConnectionProperties settings)
        {
            return $"{settings.ServerIp}:{settings.ServerPort}";
        }

        private void Unsubscribe(string id)
        {
            using (locker.GetWriteLock())
            {
                if (!observers.ContainsKey(id))
                {
                    return;
                }
                observers.Remove(id);
            }
        }
    }
}
