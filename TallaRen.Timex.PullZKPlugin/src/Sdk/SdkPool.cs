namespace TallaRen.Timex.PullZKPlugin.Sdk
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using TallaRen.Timex.Shared.CommonClasses;
    using TallaRen.Timex.PullZKPlugin.Sdk.Proxy;

    using WebSupergoo.TaskGarden;

    /// <summary>
    /// Shares worker processes: network connections on the same port reuse one reference-counted
    /// worker, and each USB connection gets its own.
    /// </summary>
    internal sealed class SdkPool
    {
        private readonly Dictionary<string, CountedValue> pool = new Dictionary<string, CountedValue>();

        /// <summary>
        /// volatile keeps the unlocked first check in Instance from seeing a partly built pool.
        /// </summary>
        private static volatile SdkPool _instance;

        private static readonly object Locker = new object();

        /// <summary>
        /// Installs the license of the process host library.
        /// </summary>
        static SdkPool()
        {
            // Runs once before the first use of the pool, so the process-host library is licensed
            // before any worker is created.
            Settings.InstallLicense("YOUR_TASKGARDEN_LICENSE_KEY");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SdkPool"/> class.
        /// </summary>
        private SdkPool()
        {
        }

        /// <summary>
        /// Gets Singleton instance of <see cref="SdkPool"/> class.
        /// </summary>
        public static SdkPool Instance
        {
            get
            {
                if (_instance != null)
                {
                    return _instance;
                }

                lock (Locker)
                {
                    if (_instance == null)
                    {
                        _instance = new SdkPool();
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// Disposes Sdk instance if needed.
        /// </summary>
        /// <param name="sdk"> Sdk instance to dispose.</param>
        public void Teardown(IPullSdk sdk)
        {
            // Each Create adds one to the count and each Teardown subtracts one; the worker is
            // disposed only when the count reaches zero.
            lock (Locker)
            {
                // Matched by the proxy returned from Create, so the caller must pass that proxy
                // and not the inner SDK.
                var kvp = pool.FirstOrDefault(item => item.Value.Target == sdk);
                kvp.Value.Counter -= 1;

                if (kvp.Value.Counter != 0)
                {
                    return;
                }

                pool.Remove(kvp.Key);
                kvp.Value.SdkInstance.Dispose();
            }
        }

        /// <summary>
        /// Create ZKProximity instance.
        /// </summary>
        /// <param name="activeConnectionType">Active connection type of ZKProximity</param>
        /// <param name="port">port is used for KeyValue in ZKProximity dictionary</param>
        /// <returns>ZKProximity instance. </returns>
        internal IPullSdk Create(DeviceConnectionType activeConnectionType, int port = 0)
        {
            lock (Locker)
            {
                switch (activeConnectionType)
                {
                    case DeviceConnectionType.Usb:
                        // USB entries use a new GUID key so they are never shared, and they get
                        // the non-thread-safe proxy.
                        var instance = this.CreateCountedValue(false);
                        this.pool[Guid.NewGuid().ToString()] = instance;
                        return instance.Target;
                    case DeviceConnectionType.Net:
                        // All network terminals on one port share one worker behind a thread-safe
                        // proxy.
                        string key = port.ToString();

                        if (!this.pool.ContainsKey(key))
                        {
                            this.pool[key] = this.CreateCountedValue(true);
                        }
                        else
                        {
                            this.pool[key].Counter += 1;
                        }

                        return this.pool[key].Target;
                }
            }

            // Reached only for connection types other than Usb and Net; the caller then gets null.
            return null;
        }

        /// <summary>
        /// Recreates SdkInstance if it's needed 
        /// </summary>
        /// <param name="sdk">Sdk instance, that needs to be checked</param>
        /// <returns>PullSDk instance</returns>
        private IPullSdk RecreateSdkInstance(IPullSdk sdk)
        {
            // Swaps the failed worker for a new one inside the same pool entry, so the counter and
            // the proxy handed to callers stay valid.
            lock (Locker)
            {
                // Matched by the SDK inside the worker, which is what the proxy holds, not the
                // proxy itself.
                var item = this.pool.FirstOrDefault(kvp => kvp.Value.SdkInstance.Target == sdk);
                item.Value.SdkInstance.Dispose();
                item.Value.SdkInstance = CreateSdkInstance();

                return item.Value.SdkInstance.Target;
            }
        }

        /// <summary>
        /// Creates CountedValue wrapper for sdk instance
        /// </summary>
        /// <param name="treadSafe">Flag to define is SDK thread safe</param>
        /// <returns>CountedValue</returns>
        private CountedValue CreateCountedValue(bool treadSafe)
        {
            var sdkInstance = CreateSdkInstance();
            return new CountedValue
                   {
                       Counter = 1,
                       SdkInstance = sdkInstance,
                       Target = treadSafe ? new ThreadSafeSdkProxy(sdkInstance.Target, RecreateSdkInstance) : new UnsafeSdkProxy(sdkInstance.Target, RecreateSdkInstance)
                   };
        }

        /// <summary>
        /// Creates new instance of SDK wrapper
        /// </summary>
        /// <returns>SDK wrapper</returns>
        private static Instance<IPullSdk> CreateSdkInstance()
        {
            // Workers are x86 on .NET 4.0, so the native library loads in a 32-bit process
            // whatever the host's bitness; the working directory is this assembly's folder so the
            // library is found next to it.
            return Instance<IPullSdk>.Create<PullSdk>(new InstanceStartInfo { WorkingDirectory =
                Path.GetDirectoryName(typeof(IPullSdk).Assembly.Location) }, new Template(Platform.X86, Framework.Net40), true);
        }

        /// <summary>
        /// SDK counted value, used to create and dispose SDK
        /// </summary>
        private sealed class CountedValue
        {
            public int Counter { get; set; }

            public Instance<IPullSdk> SdkInstance { get; set; }

            public IPullSdk Target { get; set; }
        }
    }
}
