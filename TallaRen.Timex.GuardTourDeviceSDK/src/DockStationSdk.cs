using TallaRen.Timex.GuardTourDeviceSDK.Enums;
using System;
using System.Collections.Generic;
using WMWEBUSBLib;

namespace TallaRen.Timex.GuardTourDeviceSDK
{
    /// <summary>
    /// Represents an SDK exposing methods for managing station device.
    /// </summary>
    public sealed class DockStationSdk : SdkBase
    {
        /// <summary>
        /// Gets a value indicating what parameter specifies the device type when establishing a connection with the device.
        /// </summary>
        protected override EGuardTourDeviceCommand ConnectionTypeCommand
        {
            // The docking station opens its link with its own connection type. This is the only
            // one of the three command properties that this class actually supplies.
            get { return EGuardTourDeviceCommand.DockStationConnection; }
        }

        /// <summary>
        /// NOT SUPPORTED: Gets a value indicating what parameter specifies the distributor.
        /// </summary>
        protected override EGuardTourDeviceCommand DistributorCommand
        {
            // Reading this property always throws. The class derives from SdkBase directly rather
            // than GuardTourDeviceSdk, so none of the shown code reads it for a docking station.
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// NOT SUPPORTED: Gets a value indicating what parameter specifies the registration mode.
        /// </summary>
        protected override EGuardTourDeviceCommand SetModelCommand
        {
            // Reading this property always throws. SdkBase declares it, but only
            // GuardTourDeviceSdk reads it, and this class does not derive from that.
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// NOT SUPPORTED: Gets the registration mode which the device is currently being in.
        /// </summary>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        /// <returns>Returns the registration mode which the device is currently being in.</returns>
        public override EGuardTourDeviceMode GetMode()
        {
            // NotSupportedException, unlike DeviceOperationFailedException, lets callers tell an
            // operation this device lacks from a device that failed.
            throw new NotSupportedException();
        }

        /// <summary>
        /// NOT SUPPORTED: Sets the registration mode to be left when the device goes through a mode changing cycle.
        /// </summary>
        /// <param name="mode">The mode which will be left when the device goes through a mode changing cycle.</param>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        public override void SetMode(EGuardTourDeviceMode mode)
        {
            // The docking station has no registration mode, so every mode call is rejected before
            // anything is sent.
            throw new NotSupportedException();
        }

        /// <summary>
        /// NOT SUPPORTED: Writes the specified guard ID to the device making it available for guard authentication.
        /// If guard ID of '00000000` is written, the registration mode will be changed to non-mode-controlled registration.
        /// Additional authentication will be disabled if guard ID of '99999999' is written, and the device will have a wildcard guard ID.
        /// </summary>
        /// <param name="guardId">The guard ID.</param>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        public override void StartPatrol(string guardId)
        {
            // Patrols are started on the reader models only; nothing is sent to the station.
            throw new NotSupportedException();
        }

        /// <summary>
        /// NOT SUPPORTED: Closes a patrol that has been started with the StartPatrol method. Has no effect if a patrol hasn't been started via StartPatrol.
        /// </summary>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        public override void ClosePatrol()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// NOT SUPPORTED: Gets the distributor ID.
        /// </summary>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        /// <returns>Returns the distributor ID.</returns>
        public override string GetDistributor()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets the station ID.
        /// </summary>
        /// <returns>Returns the station ID.</returns>
        public override int GetId()
        {
            // Always returns 0 without contacting the device, so it reports success even when no
            // connection is open.
            return 0;
        }

        /// <summary>
        /// NOT SUPPORTED: Sets the station ID.
        /// </summary>
        /// <param name="id">The station ID.</param>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        public override void SetId(int id)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets the registration site ID.
        /// </summary>
        /// <returns>Returns the registration site ID.</returns>
        public override string GetSitus()
        {
            // The native text is returned unchecked. An empty or failed read does not raise
            // DeviceOperationFailedException here, unlike the numeric reads of the reader models.
            return NativeSdk.GetSitus();
        }

        /// <summary>
        /// NOT SUPPORTED: Gets the records stored in the device's memory.
        /// </summary>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        /// <returns>Returns the records stored in the device's memory.</returns>
        public override List<GuardTourDeviceRecord> GetRecords()
        {
            // The station holds no patrol records of its own. Reading them is only done through
            // the reader SDKs.
            throw new NotSupportedException();
        }

        /// <summary>
        /// NOT SUPPORTED: Writes guard IDs to the device making them available for guard authentication.
        /// If guard ID of '99999999' is written, the guard authentication will be disabled, and the device will have a specific ID.
        /// </summary>
        /// <param name="guardIds">The guard IDs.</param>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        public override void SetGuards(List<string> guardIds)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// NOT SUPPORTED: Deletes the records stored in the device's memory.
        /// </summary>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        public override void EraseRecords()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// NOT SUPPORTED: Sets the device's internal clock to the specified date and time.
        /// </summary>
        /// <param name="time">The date and the time to be set.</param>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        public override void SetDateTime(DateTime time)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// NOT SUPPORTED: Sets the timeout after which the device's flashlight will turn off.
        /// </summary>
        /// <param name="timeout">The timeout.</param>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        public override void SetFlashlightTimeout(TimeSpan timeout)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// NOT SUPPORTED: Sets the device's auto shut-down timeout to 0.
        /// </summary>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        public override void TurnOffAutoShutdown()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// NOT SUPPORTED: Checks whether the specified original distributor can register distributors with the specified distributor to check.
        /// </summary>
        /// <param name="originalDistributor">The original distributor.</param>
        /// <param name="distributorToCheck">The distributor to check.</param>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        /// <returns>Returns a value indicating whether the specified original distributor can register distributors with the specified distributor to check.</returns>
        public override bool CheckDistributor(string originalDistributor, string distributorToCheck)
        {
            throw new NotSupportedException();
        }
    }
}
