/*
 * Hosts EchoService on UnityServiceHost, which builds each per-call instance from a child of the
 * given container. CallLog is registered as hierarchical, so the child resolves its own log and
 * shares it across calls. Releasing an instance disposes the instance but not that log. Closing
 * the host disposes the child and its log, while the parent's log stays alive. EchoService.LastLog
 * exposes the log that the latest instance received.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Dispatcher;
using TallaRen.Timex.SDKInternal.ServiceHost;
using Unity;
using Unity.Lifetime;
using Xunit;

namespace Timex.Tests.SDKInternal
{
    /// <summary>
    /// A WCF service on 127.0.0.1 whose instances the host resolves from its child Unity container.
    /// </summary>
    [Collection("ServiceHosts")]
    public class UnityServiceHostTests
    {
        [Fact]
        public void ResolvesEachCallFromTheChildContainerTearsItDownAndDisposesTheContainerOnClose()
        {
            var container = new UnityContainer();
            // One store per container: the child builds its own, which goes with the child.
            container.RegisterType<CallLog>(new HierarchicalLifetimeManager());
            // Resolved before the host exists, so this log belongs to the parent.
            var parentLog = container.Resolve<CallLog>();
            var address = new Uri($"http://127.0.0.1:{Ports.Free()}/Echo");

            var host = new UnityServiceHost(container, typeof(EchoService), address);
            host.AddServiceEndpoint(typeof(IEcho), new BasicHttpBinding(), string.Empty);
            Hosts.Open(host);
            CallLog childLog;
            try
            {
                var factory = new ChannelFactory<IEcho>(new BasicHttpBinding(), new EndpointAddress(address));
                var channel = factory.CreateChannel();
                Assert.Equal("1:first", channel.Echo("first"));
                // The counter reaching 2 shows that two per-call instances shared one child log.
                Assert.Equal("2:second", channel.Echo("second"));
                factory.Close();

                childLog = EchoService.LastLog;
                Assert.NotSame(parentLog, childLog);

                // Mono's dispatcher does not release instances through the provider, so the release that WCF
                // makes after a call is made here, on the provider the host gave the contract.
                var provider = host.Description.Endpoints.Single().Contract.Behaviors.OfType<IInstanceProvider>().Single();
                // Asks the same provider the host uses for an instance, passing no message.
                var instance = (EchoService) provider.GetInstance(new InstanceContext(host), null);
                Assert.Same(childLog, instance.Log);
                provider.ReleaseInstance(null, instance);
                Assert.True(instance.IsDisposed);
                // The instance is disposed but the log survives, because the log's lifetime
                // belongs to the child container.
                Assert.False(childLog.IsDisposed);
            }
            finally
            {
                host.Close();
            }

            // Only closing the host disposes the child container and the log it owns.
            Assert.True(childLog.IsDisposed);
            Assert.False(parentLog.IsDisposed);
        }

        [ServiceContract]
        public interface IEcho
        {
            [OperationContract]
            string Echo(string text);
        }

        public sealed class CallLog : IDisposable
        {
            public int Calls;

            public bool IsDisposed { get; private set; }

            public void Dispose()
            {
                this.IsDisposed = true;
            }
        }

        [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
        public sealed class EchoService : IEcho, IDisposable
        {
            /// <summary>
            /// Static, and overwritten by each construction.
            /// </summary>
            public static CallLog LastLog;

            private readonly CallLog log;

            public EchoService(CallLog log)
            {
                this.log = log;
                LastLog = log;
            }

            public string Echo(string text)
            {
                // Pre-increment, so the first call on a log returns "1:first".
                return ++this.log.Calls + ":" + text;
            }

            public CallLog Log => this.log;

            public bool IsDisposed { get; private set; }

            public void Dispose()
            {
                this.IsDisposed = true;
            }
        }
    }
}
