using System;
using System.Runtime.ExceptionServices;
using System.ServiceModel;
using System.Threading;
using Xunit;

namespace Timex.Tests.SDKInternal
{
    internal static class Hosts
    {
        /// <summary>
        /// Opens the host on a thread of its own: Mono's ServiceHost.Open leaves a transaction scope on the thread
        /// that opens it (Close completes it, nothing disposes it), and a later test on the same thread would
        /// find that completed scope as its ambient transaction.
        /// </summary>
        public static void Open(ServiceHostBase host)
        {
            Exception error = null;
            var open = new Thread(() =>
            {
                try
                {
                    host.Open();
                }
                catch (Exception e)
                {
                    error = e;
                }
            });
            open.Start();
            open.Join();
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }
    }

    /// <summary>
    /// Tests that open a WCF host. While a host is open, Mono's WCF keeps several thread-pool threads blocked in its
    /// accept and receive loops, and Mono completes every asynchronous socket call (the SDKs' connects with a time
    /// limit) on a pool thread, adding threads only about every half second: these tests run by themselves, after
    /// the others.
    /// </summary>
    [CollectionDefinition("ServiceHosts", DisableParallelization = true)]
    public sealed class ServiceHostsCollection
    {
    }
}
