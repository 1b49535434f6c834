using System;
using System.Collections.Generic;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using DevExpress.Data.Filtering;
using TallaRen.GalvoLor.Communication;
using TallaRen.GalvoLor.Communication.Realtime;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.XPO.ExternalSystems;
using TallaRen.Timex.MelradexPlugin.Realtime.EventsCreator;

namespace TallaRen.Timex.MelradexPlugin.Realtime
{
    /// <summary>
    /// Receives the events the controllers push to the server endpoint (one listener per endpoint for
    /// all controllers of the process) and stores those of each subscribed controller element as they
    /// come, one at a time.
    /// </summary>
    internal sealed class RealtimeServiceSingleton
    {
        private static readonly Lazy<RealtimeServiceSingleton> LazyInstance = new Lazy<RealtimeServiceSingleton>(() => new RealtimeServiceSingleton());

        private readonly RealtimeManager realtimeManager = new RealtimeManager();
        private readonly EventLoopScheduler scheduler = new EventLoopScheduler();
        private readonly Dictionary<string, Subscription> subscriptions = new Dictionary<string, Subscription>();

        private RealtimeServiceSingleton()
        {
        }

        public static RealtimeServiceSingleton Instance => LazyInstance.Value;

        /// <summary>
        /// Starts storing the events of the element's controller, unless they are stored already for
        /// the same endpoint and controller number.
        /// </summary>
        /// <param name="statusLifetime">How long a message the controller pushed shows its second
        /// channel up. That state is kept by the Timex service's device cache, which UpdateStatus asks; no
        /// such cache is part of the plugin, so it is not used here.</param>
        public void Subscribe(string elementId, RealtimeConnectionProperties properties, TimeSpan statusLifetime)
        {
            lock (subscriptions)
            {
                if (subscriptions.TryGetValue(elementId, out var subscription) && subscription.Matches(properties))
                {
                    return;
                }

                Unsubscribe(elementId);
                subscriptions[elementId] = new Subscription(properties, realtimeManager.GetRealtimeObserver(properties)
                    .ObserveOn(scheduler)
                    .Subscribe(item => Store(elementId, item), exception => exception.Log()));
            }
        }

        /// <summary>
        /// Follows changed realtime settings of an element that is subscribed.
        /// </summary>
        public void Update(string elementId, RealtimeConnectionProperties properties, TimeSpan statusLifetime)
        {
            lock (subscriptions)
            {
                if (subscriptions.ContainsKey(elementId))
                {
                    Subscribe(elementId, properties, statusLifetime);
                }
            }
        }

        public void Unsubscribe(string elementId)
        {
            lock (subscriptions)
            {
                if (subscriptions.TryGetValue(elementId, out var subscription))
                {
                    subscription.Dispose();
                    subscriptions.Remove(elementId);
                }
            }
        }

        private static void Store(string elementId, GalvoLor.Data.Event item)
        {
            try
            {
                using (var uow = new TimexUnitOfWork())
                {
                    var device = uow.FindObject<ExternalSystemObjectXPO>(new BinaryOperator(nameof(ExternalSystemObjectXPO.ID), elementId));
                    if (device != null)
                    {
                        new EventsParser(uow, device, true).ParseEvents(new[] { item });
                    }
                }
            }
            catch (Exception exception)
            {
                exception.Log();
            }
        }

        /// <summary>
        /// One element's subscription, with the settings it was made with (the element's object, which
        /// it changes in place, filters the stream, so a copy is kept to see a change).
        /// </summary>
        private sealed class Subscription : IDisposable
        {
            private readonly string serverIp;
            private readonly ushort serverPort;
            private readonly uint controllerNumber;
            private readonly IDisposable subscription;

            public Subscription(RealtimeConnectionProperties properties, IDisposable subscription)
            {
                serverIp = properties.ServerIp?.ToString();
                serverPort = properties.ServerPort;
                controllerNumber = properties.ControllerNumber;
                this.subscription = subscription;
            }

            public bool Matches(RealtimeConnectionProperties properties)
            {
                return serverIp == properties.ServerIp?.ToString() && serverPort == properties.ServerPort && controllerNumber == properties.ControllerNumber;
            }

            public void Dispose()
            {
                subscription.Dispose();
            }
        }
    }
}
