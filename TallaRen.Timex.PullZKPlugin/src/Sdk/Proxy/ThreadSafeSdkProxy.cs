using System;

namespace TallaRen.Timex.PullZKPlugin.Sdk.Proxy
{
    /// <summary>
    /// The proxy of a worker that several devices share: one call at a time.
    /// </summary>
    internal sealed class ThreadSafeSdkProxy : UnsafeSdkProxy
    {
        private readonly object sync = new object();

        public ThreadSafeSdkProxy(IPullSdk sdk, Func<IPullSdk, IPullSdk> recreate)
            : base(sdk, recreate)
        {
        }

        protected override T Invoke<T>(Func<IPullSdk, T> call)
        {
            lock (this.sync)
            {
                return base.Invoke(call);
            }
        }
    }
}
