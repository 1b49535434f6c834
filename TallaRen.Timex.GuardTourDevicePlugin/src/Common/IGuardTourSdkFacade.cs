/*
 * Sets out how the plugin reaches guard tour devices, with per-device commands that take the
 * device id as text.
 */
namespace TallaRen.Timex.GuardTourDevicePlugin.Common
{
    using System;
    using System.Collections.Generic;
    using TallaRen.Timex.GuardTourDeviceSDK;
    using TallaRen.Timex.GuardTourDeviceSDK.Enums;

    internal interface IGuardTourSdkFacade : IDisposable
    {
        int TagRadix { get; }

        bool IsConnected(string deviceId);

        /// <summary>
        /// Refreshes the connection state before checking, unlike the members that take a deviceId.
        /// </summary>
        void ThrowIfNotConnectedWithInfoUpdate();

        bool IsAnyConnected();

        int GetId();

        List<GuardTourDeviceRecord> GetRecords(string deviceId);

        void ClosePatrol(string deviceId);

        void StartPatrol(string deviceId, string guardId);

        void SetGuards(string deviceId, IEnumerable<string> guards);

        void SetDateTime(string deviceId, DateTime convertTime);

        void EraseRecords(string deviceId);

        void SetMode(string deviceId, EGuardTourDeviceMode mode);

        void SetFlashlightTimeout(string deviceId, TimeSpan timeout);

        string GetCard(Connector connector);

        /// <summary>
        /// Item1 must be disposed once Item2 is no longer needed, since until then other calls on
        /// the shared SDK wait.
        /// </summary>
        Tuple<IDisposable, Connector> GetConnection();
    }
}
