/*
 * Puts four device SDKs behind one write lock and keeps a cache of which connection types
 * currently answer, and with what device id. A timer refreshes that cache at once and then every
 * 15 seconds, probing only types whose subscriber count is nonzero. Callers pass an ordered list
 * of types; the first one found in the cache gets a Connector over the shared SDK object for that
 * type. Each method that opens a Connector holds the write lock while doing so, and GetConnection
 * keeps the lock until the caller disposes what it returns.
 */
namespace TallaRen.Timex.GuardTourDevicePlugin.Common
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reactive.Disposables;
    using System.Reactive.Linq;
    using System.Threading;
    using TallaRen.ArmoGet.ArmoLib.LinqEx;
    using TallaRen.Timex.Common.Others;
    using TallaRen.Timex.GuardTourDeviceSDK;

    internal sealed class GuardTourSdk
    {
        private readonly CancellationTokenSource tokenSource;

        /// <summary>
        /// Subscriber count per type, starting at zero for every enum value; a type at zero is not
        /// probed and is dropped from the cache.
        /// </summary>
        private readonly Dictionary<EConnectionType, int> typesSubscribersDict;

        private readonly ConnectionsInfo connectionsInfo = new ConnectionsInfo();

        /// <summary>
        /// One SDK object per connection type, built once and reused by every Connector for that
        /// type.
        /// </summary>
        private readonly Dictionary<EConnectionType, SdkBase> sdkDictionary = new Dictionary<EConnectionType, SdkBase>
                                                                              {
                                                                                  { EConnectionType.V4, new V4Sdk() },
                                                                                  { EConnectionType.V5, new V5Sdk() },
                                                                                  { EConnectionType.V8, new V8Sdk() },
                                                                                  { EConnectionType.DockStation, new DockStationSdk() }
                                                                              };

        private readonly ReaderWriterLockSlim sdkLocker = new ReaderWriterLockSlim();

        /// <summary>
        /// True while a refresh runs or a connection from GetConnection is held; timer ticks skip
        /// the refresh while it is set, and it is volatile because the timer reads it on another
        /// thread.
        /// </summary>
        private volatile bool connectionInfoUpdating;

        private GuardTourSdk()
        {
            this.typesSubscribersDict = LinqEx.GetEnumValues<EConnectionType>().ToDictionary(item => item, item => 0);

            this.tokenSource = new CancellationTokenSource();

            var token = this.tokenSource.Token;

            // TakeWhile sees the cancellation only on the next tick, so after Dispose the
            // completion handler, which disposes the token source and lock, runs up to 15 seconds
            // later.
            Observable.Timer(TimeSpan.Zero, TimeSpan.FromSeconds(15))
                      .TakeWhile(item => !token.IsCancellationRequested)
                      .Where(item => !this.connectionInfoUpdating)
                      .Subscribe(item => { this.UpdateConnectionsInfo(); },
                                 () =>
                                 {
                                     this.tokenSource.Dispose();
                                     this.sdkLocker.Dispose();
                                 });
        }

        /// <summary>
        /// Only requests cancellation; the cleanup itself happens in the timer's completion
        /// handler, after the last tick's work has returned.
        /// </summary>
        private void Dispose()
        {
            this.tokenSource.Cancel();
        }

        /// <summary>
        /// The constructor is private, so this factory and disposer pair given to Provider is the
        /// only way to get an instance.
        /// </summary>
        public static Provider<GuardTourSdk> Create()
        {
            return Provider<GuardTourSdk>.Create(() => new GuardTourSdk(),
                                                 sdk => sdk.Dispose());
        }

        /// <summary>
        /// Each listed type's count rises by one, and a type listed twice rises by two, so later
        /// refreshes start probing it.
        /// </summary>
        public void IncreaseTypesSubscribers(IEnumerable<EConnectionType> types)
        {
            using (this.sdkLocker.WriteLock())
            {
                types.ForEach(item => this.typesSubscribersDict[item]++);
            }
        }

        /// <summary>
        /// Reverses IncreaseTypesSubscribers for the same list; once a count is back to zero, the
        /// next refresh clears that type from the cache.
        /// </summary>
        public void DecreaseTypesSubscribers(IEnumerable<EConnectionType> types)
        {
            using (this.sdkLocker.WriteLock())
            {
                types.ForEach(item => this.typesSubscribersDict[item]--);
            }
        }

        /// <summary>
        /// The write lock is kept: the returned disposable disposes the connector, releases the
        /// lock and clears connectionInfoUpdating, so until Item1 is disposed every other SDK call
        /// and refresh waits. If no requested type is cached, First throws
        /// InvalidOperationException.
        /// </summary>
        public Tuple<IDisposable, Connector> GetConnection(IEnumerable<EConnectionType> connectionTypes)
        {
            IDisposable lockDisposable = this.sdkLocker.WriteLock();

            try
            {
                Connector connector = this.CreateConnector(this.connectionsInfo.FirstAvailableType(connectionTypes));

                this.connectionInfoUpdating = true;

                return Tuple.Create<IDisposable, Connector>(new CompositeDisposable(connector,
                                                                                    lockDisposable,
                                                                                    Disposable.Create(() => this.connectionInfoUpdating = false)),
                                                            connector);
            }
            catch (Exception)
            {
                // No disposable reaches the caller on failure, so the flag and lock are released
                // here before rethrowing.
                this.connectionInfoUpdating = false;

                lockDisposable.Dispose();
                throw;
            }
        }


        /// <summary>
        /// Rebuilds the cache type by type in enum order. Example: only V5 subscribed and its
        /// device returns 42 from GetId, so V4, V8 and DockStation are removed and V5 maps to 42;
        /// IsConnected("42") and IsConnected(V5) then return true.
        /// </summary>
        public void UpdateConnectionsInfo()
        {
            // Set before waiting for the lock, so timer ticks arriving meanwhile are skipped
            // rather than lining up a second refresh.
            this.connectionInfoUpdating = true;

            using (this.sdkLocker.WriteLock())
            {
                foreach (var connectionType in LinqEx.GetEnumValues<EConnectionType>())
                {
                    try
                    {
                        if (this.typesSubscribersDict[connectionType] == 0)
                        {
                            this.connectionsInfo.Reset(connectionType);
                            continue;
                        }

                        using (Connector connector = this.CreateConnector(connectionType))
                        {
                            if (connector.IsConnected)
                            {
                                this.connectionsInfo.Set(connector.Sdk.GetId(), connectionType);
                            }
                            else
                            {
                                this.connectionsInfo.Reset(connectionType);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Any failure while probing, including in GetId, counts as disconnected
                        // for this type, and the loop moves on to the next type.
                        this.connectionsInfo.Reset(connectionType);
                    }
                }

                this.connectionInfoUpdating = false;
            }
        }

        /// <summary>
        /// Runs the command on the first requested type that is cached as connected, and disposes
        /// the connector afterwards while still under the lock.
        /// </summary>
        public void ExecuteCommand(IEnumerable<EConnectionType> connectionTypes, Action<SdkBase> command)
        {
            using (this.sdkLocker.WriteLock())
            {
                using (Connector connector = this.CreateConnector(this.connectionsInfo.FirstAvailableType(connectionTypes)))
                {
                    connector.CheckDistributor();
                    command.Invoke(connector.Sdk);
                }
            }
        }

        public int GetId(IEnumerable<EConnectionType> connectionTypes)
        {
            using(this.sdkLocker.WriteLock())
            {
                using (Connector connector = this.CreateConnector(this.connectionsInfo.FirstAvailableType(connectionTypes)))
                {
                    connector.CheckDistributor();
                    // This is the id read now from the device, not the one cached by the last
                    // refresh.
                    return connector.Sdk.GetId();
                }
            }
        }
        
        /// <summary>
        /// Uses the given type directly; the cache is not consulted.
        /// </summary>
        public void SetId(EConnectionType connectionType, int id)
        {
            using (this.sdkLocker.WriteLock())
            {
                using (Connector connector = this.CreateConnector(connectionType))
                {
                    connector.Sdk.SetId(id);
                }
            }
        }

        private Connector CreateConnector(EConnectionType connectionType)
        {
            return new Connector(this.sdkDictionary[connectionType]);
        }

        public bool IsConnected(string deviceId)
        {
            return this.connectionsInfo.IsConnected(deviceId);
        }

        public bool IsConnected(EConnectionType connectionType)
        {
            return this.connectionsInfo.IsConnected(connectionType);
        }

        public List<GuardTourDeviceRecord> GetRecords(IEnumerable<EConnectionType> connectionTypes)
        {
            using (this.sdkLocker.WriteLock())
            {
                using (Connector connector = this.CreateConnector(this.connectionsInfo.FirstAvailableType(connectionTypes)))
                {
                       return connector.Sdk.GetRecords();
                }
            }
        }

        /// <summary>
        /// Takes no lock itself; a connector from GetConnection is still covered by that call's
        /// write lock until its disposable is disposed.
        /// </summary>
        public string GetSitus(Connector connector)
        {
            return connector.Sdk.GetSitus();
        }

        /// <summary>
        /// A type is present only if its last probe connected; the value is the id that device
        /// reported.
        /// </summary>
        private sealed class ConnectionsInfo
        {
            private readonly ConcurrentDictionary<EConnectionType, int> connectionsDict = new ConcurrentDictionary<EConnectionType, int>();

            public bool IsConnected(string deviceId)
            {
                // Compares the id's decimal text, so 42 matches "42" but not "042"; a match on any
                // cached type counts.
                return this.connectionsDict.Values.Any(item => item.ToString() == deviceId);
            }

            public bool IsConnected(EConnectionType connectionType)
            {
                return this.connectionsDict.ContainsKey(connectionType);
            }

            public EConnectionType FirstAvailableType(IEnumerable<EConnectionType> connectionTypes)
            {
                // The caller's order sets priority: for [V8, V5] with both cached, V8 is chosen.
                return connectionTypes.First(item => this.connectionsDict.ContainsKey(item));
            }

            public void Reset(EConnectionType type)
            {
                int _;
                this.connectionsDict.TryRemove(type, out _);
            }

            public void Set(int idFromDevice, EConnectionType type)
            {
                this.connectionsDict.AddOrUpdate(type, idFromDevice, (conectionType, value) => idFromDevice);
            }
        }
    }
}
