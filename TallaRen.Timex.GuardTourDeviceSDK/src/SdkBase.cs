using TallaRen.Timex.GuardTourDeviceSDK.Enums;
using TallaRen.Timex.GuardTourDeviceSDK.Exceptions;
using System;
using System.Collections.Generic;
using WMWEBUSBLib;

namespace TallaRen.Timex.GuardTourDeviceSDK
{
    /// <summary>
    /// Represents an SDK exposing base methods for estabilishing connection with a device and for managing device mode.
    /// </summary>
    public abstract class SdkBase
    {
        /// <summary>
        /// Gets native SDK wrapped within this instance.
        /// </summary>
        protected readonly Wwusb NativeSdk;

        /// <summary>
        /// Gets a value indicating what parameter specifies the device type when establishing a connection with the device.
        /// </summary>
        protected abstract EGuardTourDeviceCommand ConnectionTypeCommand { get; }

        /// <summary>
        /// Gets a value indicating what parameter specifies the distributor.
        /// </summary>
        protected abstract EGuardTourDeviceCommand DistributorCommand { get; }

        /// <summary>
        /// Gets a value indicating what parameter specifies the registration mode.
        /// </summary>
        protected abstract EGuardTourDeviceCommand SetModelCommand { get; }

        /// <summary>
        /// Follower constructor, creates a native SDK.
        /// </summary>
        protected SdkBase()
        {
            // The COM object is created once per instance and cannot be replaced because the field
            // is readonly. Every device call in the derived classes goes through it.
            NativeSdk = new WwusbClass();
        }

        /// <summary>
        /// Opens a connection with a device.
        /// </summary>
        /// <returns>Returns a value indicating whether the connection was successfully open</returns>
        public bool OpenConnection()
        {
            // The connection type value tells the native layer which device family to open. Any
            // result of 0 or more counts as success. Failure is reported by the return value, not
            // by an exception.
            return NativeSdk.OpenUsb((int)ConnectionTypeCommand) >= 0;
        }

        /// <summary>
        /// Closes a connection with a device.
        /// </summary>
        /// <exception cref="DeviceOperationFailedException">There is no opened connection.</exception>
        public void CloseConnection()
        {
            // Unlike OpenConnection, failure here raises an exception. Only a negative native
            // result counts as failure, so 0 means the close succeeded.
            if (NativeSdk.CloseUsb() < 0)
                throw new DeviceOperationFailedException();
        }

        /// <summary>
        /// Gets the registration mode which the device currently being in.
        /// </summary>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        /// <returns>Returns the registration mode which the device is currently being in.</returns>
        public abstract EGuardTourDeviceMode GetMode();

        /// <summary>
        /// Sets the registration mode to be left when the device goes through a mode changing cycle.
        /// </summary>
        /// <param name="mode">The mode which will be left when the device goes through a mode changing cycle.</param>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        public abstract void SetMode(EGuardTourDeviceMode mode);

        /// <summary>
        /// Writes the specified guard ID to the device making it available for guard authentication.
        /// If guard ID of '00000000` is written, the registration mode will be changed to non-mode-controlled registration.
        /// Additional authentication will be disabled if guard ID of '99999999' is written, and the device will have a wildcard guard ID.
        /// </summary>
        /// <param name="guardId">The guard ID.</param>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        public abstract void StartPatrol(string guardId);

        /// <summary>
        /// Closes a patrol that has been started with the StartPatrol method. Has no effect if a patrol hasn't been started via StartPatrol.
        /// </summary>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        public abstract void ClosePatrol();

        /// <summary>
        /// Gets the distributor ID.
        /// </summary>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        /// <returns>Returns the distributor ID.</returns>
        public abstract string GetDistributor();

        /// <summary>
        /// Gets the station ID.
        /// </summary>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        /// <returns>Returns the station ID.</returns>
        public abstract int GetId();

        /// <summary>
        /// Sets the station ID.
        /// </summary>
        /// <param name="id">The station ID.</param>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        public abstract void SetId(int id);

        /// <summary>
        /// Gets the registration site ID.
        /// </summary>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        /// <returns>Returns the registration site ID.</returns>
        public abstract string GetSitus();

        /// <summary>
        /// Gets the records stored in the device's memory.
        /// </summary>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        /// <returns>Returns the records stored in the device's memory.</returns>
        public abstract List<GuardTourDeviceRecord> GetRecords();

        /// <summary>
        /// Writes guard IDs to the device making them available for guard authentication.
        /// If guard ID of '99999999' is written, the guard authentication will be disabled, and the device will have a specific ID.
        /// </summary>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        /// <param name="guardIds">The guard IDs.</param>
        public abstract void SetGuards(List<string> guardIds);

        /// <summary>
        /// Deletes the records stored in the device's memory.
        /// </summary>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        public abstract void EraseRecords();

        /// <summary>
        /// Sets the device's internal clock to the specified date and time.
        /// </summary>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        /// <param name="time">The date and the time to be set.</param>
        public abstract void SetDateTime(DateTime time);

        /// <summary>
        /// Sets the timeout after which the device's flashlight will turn off.
        /// </summary>
        /// <param name="Timeout">The timeout.</param>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        public abstract void SetFlashlightTimeout(TimeSpan Timeout);

        /// <summary>
        /// Sets the device's auto shut-down timeout to 0.
        /// </summary>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        public abstract void TurnOffAutoShutdown();

        /// <summary>
        /// Checks whether the specified original distributor can register distributors with the specified distributor to check.
        /// </summary>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        /// <returns>Returns a value indicating whether the specified original distributor can register distributors with the specified distributor to check.</returns>
        /// <param name="originalDistributor">The original distributor.</param>
        /// <param name="distributorToCheck">The distributor to check.</param>
        public abstract bool CheckDistributor(string originalDistributor, string distributorToCheck);
    }
}
