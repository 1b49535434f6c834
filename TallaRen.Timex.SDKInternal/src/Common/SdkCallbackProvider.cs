/*
 * Manages client subscriptions to change notifications from the data store and forwards each
 * notification over WCF. A subscription is keyed by operator name, callback address and
 * notification type. Subscribe skips keys that already exist, and the Unsubscribe overloads
 * dispose and remove every matching subscription; all of this runs under one lock on the
 * dictionary. Each notification opens a new client to the address, sends the encoded ids and
 * closes the client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using TallaRen.Timex.Common.DBObserverService;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.SDKInternal.Interfaces;
using TallaRen.Timex.SDKService.SDKClasses;
using TallaRen.Timex.SDKService.WSDL;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.Convertors;

namespace TallaRen.Timex.SDKInternal.Common
{
    /// <summary>
    /// Pushes the notifications of the data store to the callback endpoints of the subscribed clients (basic
    /// HTTP binding), one subscription per operator, address and notification type.
    /// </summary>
    public sealed class SdkCallbackProvider : ICallbackProvider
    {
        private readonly Dictionary<Tuple<string, string, ENotificationType>, IDisposable> subscriptions =
            new Dictionary<Tuple<string, string, ENotificationType>, IDisposable>();

        public void Subscribe(string operatorName, string address, ENotificationType[] types)
        {
            lock (this.subscriptions)
            {
                foreach (var type in types)
                {
                    var key = Tuple.Create(operatorName, address, type);
                    if (this.subscriptions.ContainsKey(key))
                        continue;
                    // The type and the address are captured on each pass of the loop, so each
                    // observer pushes only its own type to its own address.
                    this.subscriptions.Add(key, type.GetObserver().Subscribe(ids => Push(address, type, ids)));
                }
            }
        }

        public void Unsubscribe(string operatorName)
        {
            this.Unsubscribe(key => key.Item1 == operatorName);
        }

        public void Unsubscribe(string operatorName, string address, ENotificationType[] types)
        {
            this.Unsubscribe(key => key.Item1 == operatorName && key.Item2 == address && types.Contains(key.Item3));
        }

        private void Unsubscribe(Func<Tuple<string, string, ENotificationType>, bool> match)
        {
            lock (this.subscriptions)
            {
                // The matching keys are copied to a list first, because removing from the
                // dictionary while enumerating its Keys would throw.
                foreach (var key in this.subscriptions.Keys.Where(match).ToList())
                {
                    this.subscriptions[key].Dispose();
                    this.subscriptions.Remove(key);
                }
            }
        }

        private static void Push(string address, ENotificationType type, IEnumerable<int> ids)
        {
            var client = new ClientCallbackClient(new BasicHttpBinding(), new EndpointAddress(address));
            try
            {
                // A failed push is aborted and logged, not rethrown, so the exception does not
                // reach the observer that raised the notification, and the subscription stays in
                // place.
                CallbackInvoker.Invoke(client, type, ids.Select(SharedStatic.Encode).ToArray());
                client.Close();
            }
            catch (Exception exception)
            {
                client.Abort();
                exception.Log();
            }
        }
    }
}
