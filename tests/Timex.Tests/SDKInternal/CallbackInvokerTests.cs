/*
 * Pushes every ENotificationType value through CallbackInvoker to a client endpoint on loopback.
 * It then checks that each value arrives as its own "On" operation carrying the ids. The receiving
 * service accepts any action as a raw Message and keeps the last segment of the action header. It
 * queues that name with the texts of the body's first parameter in a BlockingCollection, which the
 * test drains with time limits. The host opens through Hosts.Open and always closes in finally. A
 * second test checks that an undeclared value is rejected with ArgumentException.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using System.Xml;
using TallaRen.Timex.Common.DBObserverService;
using TallaRen.Timex.SDKService.SDKClasses;
using TallaRen.Timex.SDKService.WSDL;
using Xunit;

namespace Timex.Tests.SDKInternal
{
    /// <summary>
    /// Notifications pushed through the callback proxy to a client endpoint on 127.0.0.1, as the notification
    /// service does.
    /// </summary>
    [Collection("ServiceHosts")]
    public class CallbackInvokerTests
    {
        [Fact]
        public void EachNotificationTypeReachesItsCallbackWithTheIds()
        {
            var address = new Uri($"http://127.0.0.1:{Ports.Free()}/ClientCallback");
            var received = new BlockingCollection<Tuple<string, string[]>>();
            var host = new ServiceHost(new CallbackReceiver(received), address);
            host.AddServiceEndpoint(typeof(ICallbackReceiver), new BasicHttpBinding(), string.Empty);
            Hosts.Open(host);
            try
            {
                var client = new ClientCallbackClient(new BasicHttpBinding(), new EndpointAddress(address));
                var types = Enum.GetValues(typeof(ENotificationType)).Cast<ENotificationType>().ToList();
                foreach (var type in types)
                {
                    // The first id is the enum's numeric value, so each received call can be
                    // matched back to its type; "7" is a fixed second id.
                    CallbackInvoker.Invoke(client, type, new[] { ((int) type).ToString(), "7" });
                }
                client.Close();

                // Takes one call per type and waits up to ten seconds for each; a call that times
                // out becomes null, which the next assert rejects.
                var calls = Enumerable.Range(0, types.Count).Select(_ => received.TryTake(out var call, 10000) ? call : null).ToList();
                Assert.DoesNotContain(null, calls);
                // Both sides are sorted because the receiver allows concurrent calls, so arrival
                // order is not fixed.
                Assert.Equal(types.Select(type => "On" + type).OrderBy(item => item), calls.Select(call => call.Item1).OrderBy(item => item));
                // Substring(2) strips "On" to parse the type back, so each call must carry its own
                // value as the first id.
                Assert.All(calls, call => Assert.Equal(new[] { ((int) Enum.Parse(typeof(ENotificationType), call.Item1.Substring(2))).ToString(), "7" }, call.Item2));
                // Nothing more arrives within 200 ms, so each type produced exactly one call.
                Assert.False(received.TryTake(out _, 200));
            }
            finally
            {
                host.Close();
            }
        }

        [Fact]
        public void AnUnknownTypeThrows()
        {
            var client = new ClientCallbackClient(new BasicHttpBinding(), new EndpointAddress("http://127.0.0.1:1/ClientCallback"));

            Assert.Throws<ArgumentException>(() => CallbackInvoker.Invoke(client, (ENotificationType) 1000, new string[0]));
        }

        /// <summary>
        /// Takes any one-way call of the client callback contract as a message.
        /// </summary>
        [ServiceContract(Namespace = "http://tempuri.org/")]
        public interface ICallbackReceiver
        {
            /// <summary>
            /// Action "*" routes every incoming action to this one method, whatever operation the
            /// proxy invoked.
            /// </summary>
            [OperationContract(IsOneWay = true, Action = "*")]
            void Receive(Message message);
        }

        [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
        private sealed class CallbackReceiver : ICallbackReceiver
        {
            private readonly BlockingCollection<Tuple<string, string[]>> received;

            public CallbackReceiver(BlockingCollection<Tuple<string, string[]>> received)
            {
                this.received = received;
            }

            public void Receive(Message message)
            {
                // An action ending in "/OnFoo" yields "OnFoo".
                var operation = message.Headers.Action.Substring(message.Headers.Action.LastIndexOf('/') + 1);
                var body = new XmlDocument();
                body.Load(message.GetReaderAtBodyContents());
                // The document element is the operation's wrapper; the children of its first child
                // are the items of the first parameter.
                this.received.Add(Tuple.Create(operation, body.DocumentElement.FirstChild.ChildNodes.Cast<XmlNode>().Select(node => node.InnerText).ToArray()));
            }
        }
    }
}
