using TallaRen.Timex.GuardTourDeviceSDK.Enums;
using System;

namespace TallaRen.Timex.GuardTourDeviceSDK
{
    /// <summary>
    /// Represents an SDK compatible with V5 devices.
    /// </summary>
    public sealed class V5Sdk : GuardTourDeviceSdk
    {
        /// <summary>
        /// Gets a value indicating what parameter specifies the device type when establishing a connection with the device.
        /// </summary>
        protected override EGuardTourDeviceCommand ConnectionTypeCommand
        {
            // V5 is the only model shown that uses this connection type. Its other commands borrow
            // the V4 values.
            get { return EGuardTourDeviceCommand.V5Connection; }
        }

        /// <summary>
        /// Gets a value indicating what parameter specifies the distributor.
        /// </summary>
        protected override EGuardTourDeviceCommand DistributorCommand
        {
            // V4Distributor and V5Distributor share the value 0x33, so the V4 name sends the same
            // parameter number.
            get { return EGuardTourDeviceCommand.V4Distributor; }
        }

        /// <summary>
        /// Gets a value indicating what parameter specifies the registration mode.
        /// </summary>
        protected override EGuardTourDeviceCommand SetModelCommand
        {
            // V4Model and V5Model share the value 0x02, so SetModel writes to the same parameter
            // as on V4.
            get { return EGuardTourDeviceCommand.V4Model; }
        }

        /// <summary>
        /// NOT SUPPORTED: Gets the registration mode which the device is currently being in.
        /// </summary>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        /// <returns>Returns the registration mode which the device is currently being in.</returns>
        public override EGuardTourDeviceMode GetMode()
        {
            // V5 readers expose no mode parameter, so this is rejected before anything is sent.
            throw new NotSupportedException();
        }

        /// <summary>
        /// NOT SUPPORTED: Sets the registration mode to be left when the device goes through a mode changing cycle.
        /// </summary>
        /// <param name="mode">The mode which will be left when the device goes through a mode changing cycle.</param>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        public override void SetMode(EGuardTourDeviceMode mode)
        {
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
            // V5 readers cannot start patrols, so the guard ID is not sent.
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
        /// NOT SUPPORTED: Gets the registration site ID.
        /// </summary>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        /// <returns>Returns the registration site ID.</returns>
        public override string GetSitus()
        {
            // V5 readers have no site ID.
            throw new NotSupportedException();
        }

        /// <summary>
        /// NOT SUPPORTED: Writes guard IDs to the device making them available for guard authentication.
        /// If guard ID of '99999999' is written, the guard authentication will be disabled, and the device will have a specific ID.
        /// </summary>
        /// <param name="guardIds">The guard IDs.</param>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        public override void SetGuards(System.Collections.Generic.List<string> guardIds)
        {
            // V5 readers take no guard list, so nothing is written.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Parses a record.
        /// </summary>
        /// <param name="record">The record.</param>
        /// <returns>Parsed record.</returns>
        protected override GuardTourDeviceRecord GetRecord(string record)
        {
            // V5 records have no type letter: the tag comes first, then the 14-digit time.
            var split = record.Split(',');
            // Every V5 record is reported as a normal patrol, and Person stays null.
            return new GuardTourDeviceRecord
            {
                Type = EGuardTourDeviceRecordType.NormalPatrol,
                Tag = split[0],
                Time = ParseTime(split[1])
            };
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
        /// Checks whether the specified original distributor can register distributors with the specified distributor to check.
        /// </summary>
        /// <param name="originalDistributor">The original distributor.</param>
        /// <param name="distributorToCheck">The distributor to check.</param>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        /// <returns>Returns a value indicating whether the specified original distributor can register distributors with the specified distributor to check.</returns>
        public override bool CheckDistributor(string originalDistributor, string distributorToCheck)
        {
            //In order to determine whether a device may register a V5 device, the SDK check if the device's original distributor is a substring of the station's distributor.
            return distributorToCheck.Contains(originalDistributor);
        }
    }
}
