/*
 * Feeds the OnRemoteProcessTerminated aspect hand-built MethodExecutionArgs for a chosen proxy
 * method and exception. The proxy's private sdk field is read by reflection before and after, to
 * see whether the driver object was swapped. The proxy points at the fixture's simulated terminal
 * on the test's own port.
 */
using System;
using System.Reflection;
using PostSharp.Aspects;
using TallaRen.Timex.SagemPlugin.Sdk;
using TallaRen.Timex.SDK.ExternalSystem;
using WebSupergoo.TaskGarden;
using Xunit;

namespace Timex.Tests.Sagem
{
    /// <summary>
    /// The driver proxy's aspect, run as the woven proxy would run it when a call fails.
    /// </summary>
    [Collection("DataStore")]
    public class SagemSdkProxyTests : TerminalFixture
    {
        [Fact]
        public void ADeadDriverIsReplacedAndReportedAsALostConnectionWhileOtherFailuresPassUnchanged()
        {
            using (var proxy = new SagemSdkProxy("127.0.0.1", Port))
            {
                var driver = Driver(proxy);
                // A terminated driver process inside GetEvents must become a thrown
                // ConnectionException and a new driver, which must then connect.
                var dead = Fail(proxy, nameof(SagemSdkProxy.GetEvents), new RemoteProcessTerminatedException());
                Assert.Equal((FlowBehavior.ThrowException, typeof(ConnectionException)), (dead.FlowBehavior, dead.Exception.GetType()));
                Assert.NotSame(driver, Driver(proxy));
                proxy.TestConnect();

                driver = Driver(proxy);
                var refused = Fail(proxy, nameof(SagemSdkProxy.UploadUsers), new InvalidOperationException());
                // The same terminated error inside ReleaseSdk, like any other exception type, is
                // rethrown unchanged and leaves the driver in place.
                var inside = Fail(proxy, "ReleaseSdk", new RemoteProcessTerminatedException());
                Assert.Equal((FlowBehavior.RethrowException, typeof(InvalidOperationException)), (refused.FlowBehavior, refused.Exception.GetType()));
                Assert.Equal((FlowBehavior.RethrowException, typeof(RemoteProcessTerminatedException)), (inside.FlowBehavior, inside.Exception.GetType()));
                Assert.Same(driver, Driver(proxy));
            }
        }

        private static MethodExecutionArgs Fail(SagemSdkProxy proxy, string method, Exception exception)
        {
            // Both Public and NonPublic are in the binding flags, so the lookup finds methods of
            // either visibility.
            var args = new MethodExecutionArgs
            {
                Method = typeof(SagemSdkProxy).GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic),
                Instance = proxy,
                Exception = exception
            };
            new OnRemoteProcessTerminated().OnException(args);
            return args;
        }

        private static object Driver(SagemSdkProxy proxy) => typeof(SagemSdkProxy).GetField("sdk", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(proxy);
    }
}
