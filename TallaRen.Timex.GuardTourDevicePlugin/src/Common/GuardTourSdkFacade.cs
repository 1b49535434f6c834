/*
 * Gives each plugin a front end to the shared GuardTourSdk, passing along its own ordered list of
 * connection types so that the earliest cached as connected is used. The SDK provider is created
 * on first use, and creating it registers the types as subscribers; Dispose unregisters them and
 * disposes the provider only if that happened. Device commands first check the cached connection
 * state and throw UsbConnectionException on failure. GetId, SetId and
 * ThrowIfNotConnectedWithInfoUpdate refresh that state first.
 */
namespace TallaRen.Timex.GuardTourDevicePlugin.Common
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using TallaRen.Timex.Common.Others;
    using TallaRen.Timex.GuardTourDeviceSDK;
    using TallaRen.Timex.GuardTourDeviceSDK.Enums;
    using TallaRen.Timex.Shared.CommonClasses;

    internal sealed class GuardTourSdkFacade : IGuardTourSdkFacade
    {
        private readonly EConnectionType[] connectionTypes;

        /// <summary>
        /// Lazy, so building a facade does not register subscribers; the default Lazy mode runs the
        /// factory at most once even if several threads call first.
        /// </summary>
        private readonly Lazy<Provider<GuardTourSdk>> sdkProvider;

        public GuardTourSdkFacade(EConnectionType[] connectionTypes, int tagRadix)
        {
            this.connectionTypes = connectionTypes;
            this.TagRadix = tagRadix;
            this.sdkProvider = new Lazy<Provider<GuardTourSdk>>(() =>
                                                                {
                                                                    Provider<GuardTourSdk> provider = GuardTourSdk.Create();
                                                                    provider.Instance.IncreaseTypesSubscribers(connectionTypes);
                                                                    return provider;
                                                                });
        }

        public int TagRadix { get; }

        public void Dispose()
        {
            // An unused facade has nothing to unregister, and reading Value here would create the
            // SDK only to dispose it.
            if (!this.sdkProvider.IsValueCreated)
            {
                return;
            }

            this.sdkProvider.Value.Instance.DecreaseTypesSubscribers(this.connectionTypes);

            this.sdkProvider.Value.Dispose();
        }

        public bool IsConnected(string deviceId)
        {
            return this.sdkProvider.Value.Instance.IsConnected(deviceId);
        }

        public void ThrowIfNotConnectedWithInfoUpdate()
        {
            this.UpdateConnectionsInfo();
            this.ThrowExceptionIfNotConnected();
        }

        public int GetId()
        {
            this.UpdateConnectionsInfo();
            // Checked after the refresh, so a device plugged in since the last timer tick is
            // found.
            if (!this.IsAnyConnected())
            {
                throw new UsbConnectionException();
            }

            return this.sdkProvider.Value.Instance.GetId(this.connectionTypes);
        }

        public List<GuardTourDeviceRecord> GetRecords(string deviceId)
        {
            // Checks only cached ids with no refresh, so a device attached since the last refresh
            // reads as not connected.
            this.ThrowExceptionIfNotConnected(deviceId);
            return this.sdkProvider.Value.Instance.GetRecords(this.connectionTypes);
        }

        public void ClosePatrol(string deviceId)
        {
            this.ExecuteCommandWithCheckConnect(deviceId, sdk => sdk.ClosePatrol());
        }

        public void StartPatrol(string deviceId, string guardId)
        {
            this.ExecuteCommandWithCheckConnect(deviceId, sdk => sdk.StartPatrol(guardId));
        }

        public void SetGuards(string deviceId, IEnumerable<string> guards)
        {
            this.ExecuteCommandWithCheckConnect(deviceId, sdk => sdk.SetGuards(guards.ToList()));
        }

        public void SetDateTime(string deviceId, DateTime convertTime)
        {
            this.ExecuteCommandWithCheckConnect(deviceId, sdk => sdk.SetDateTime(convertTime));
        }

        public void EraseRecords(string deviceId)
        {
            this.ExecuteCommandWithCheckConnect(deviceId, sdk => sdk.EraseRecords());
        }

        public void SetMode(string deviceId, EGuardTourDeviceMode mode)
        {
            this.ExecuteCommandWithCheckConnect(deviceId, sdk => sdk.SetMode(mode));
        }

        public void SetFlashlightTimeout(string deviceId, TimeSpan timeout)
        {
            this.ExecuteCommandWithCheckConnect(deviceId, sdk => sdk.SetFlashlightTimeout(timeout));
        }

        /// <summary>
        /// Fails fast if no configured type is cached; the caller must dispose Item1 to release the
        /// SDK's write lock.
        /// </summary>
        public Tuple<IDisposable, Connector> GetConnection()
        {
            this.ThrowExceptionIfNotConnected();

            return this.sdkProvider.Value.Instance.GetConnection(this.connectionTypes);
        }

        public string GetCard(Connector connector)
        {
            return this.sdkProvider.Value.Instance.GetSitus(connector);
        }

        public bool IsAnyConnected()
        {
            // Reads cached state per type and makes no device call.
            return this.connectionTypes.Any(this.sdkProvider.Value.Instance.IsConnected);
        }

        private void UpdateConnectionsInfo()
        {
            this.sdkProvider.Value.Instance.UpdateConnectionsInfo();
        }

        public void SetId(int id)
        {
            this.UpdateConnectionsInfo();
            // Writes through the first configured type, whether or not the refresh found it
            // connected.
            this.sdkProvider.Value.Instance.SetId(this.connectionTypes.First(), id);
        }

        /// <summary>
        /// Every per-device command goes through this one check and then through the SDK's lock.
        /// </summary>
        private void ExecuteCommandWithCheckConnect(string deviceId, Action<SdkBase> command)
        {
            this.ThrowExceptionIfNotConnected(deviceId);
            this.sdkProvider.Value.Instance.ExecuteCommand(this.connectionTypes, command);
        }

        private void ThrowExceptionIfNotConnected(string deviceId)
        {
            if (!this.IsConnected(deviceId))
            {
                throw new UsbConnectionException();
            }
        }

        private void ThrowExceptionIfNotConnected()
        {
            if (!this.IsAnyConnected())
            {
                throw new UsbConnectionException();
            }
        }
    }

    /// <summary>
    /// Thrown for each connection failure here; the message always comes from the resource text.
    /// </summary>
    internal sealed class UsbConnectionException : Exception
    {
        public override string Message => ResManager.ConnectFailed;
    }
}
