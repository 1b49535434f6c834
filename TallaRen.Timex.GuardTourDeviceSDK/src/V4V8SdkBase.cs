using TallaRen.Timex.GuardTourDeviceSDK.Enums;
using TallaRen.Timex.GuardTourDeviceSDK.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TallaRen.Timex.GuardTourDeviceSDK
{
    /// <summary>
    /// Represents an SDK compatible with V4 and V8 devices.
    /// </summary>
    public abstract class V4V8SdkBase : GuardTourDeviceSdk
    {
        /// <summary>
        /// Gets a value indicating what parameter specifies the patrol state.
        /// </summary>
        protected abstract EGuardTourDeviceCommand PatrolStateCommand { get; }

        /// <summary>
        /// Gets a value indicating what parameter specifies the patrol start.
        /// </summary>
        protected abstract EGuardTourDeviceCommand PatrolStartCommand { get; }

        /// <summary>
        /// Gets a value indicating what parameter specifies the patrol closing.
        /// </summary>
        protected abstract EGuardTourDeviceCommand PatrolCloseCommand { get; }

        /// <summary>
        /// Gets a value indicating what parameter specifies the registration mode.
        /// </summary>
        protected abstract EGuardTourDeviceCommand ModeCommand { get; }

        /// <summary>
        /// Gets a value indicating what parameter specifies the flashlight timeout.
        /// </summary>
        protected abstract EGuardTourDeviceCommand FlashlightTimeoutCommand { get; }

        /// <summary>
        /// Gets a value indicating what parameter specifies the auto shut-down timeout.
        /// </summary>
        protected abstract EGuardTourDeviceCommand TurnOffAutoShutdownCommand { get; }

        /// <summary>
        /// NOT SUPPORTED: Gets the registration site ID.
        /// </summary>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        /// <returns>Returns the registration site ID.</returns>
        public override string GetSitus()
        {
            // V4 and V8 readers have no site ID, so the call is rejected before anything is sent.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets the registration mode which the device currently being in.
        /// </summary>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        /// <returns>Returns the registration mode which the device is currently being in.</returns>
        public override EGuardTourDeviceMode GetMode()
        {
            // The mode arrives as text. An empty string or a negative number raises
            // DeviceOperationFailedException, and non-numeric text raises FormatException. The
            // number is cast without a range check, so a value other than 1 or 2 gives an enum
            // value with no name.
            return (EGuardTourDeviceMode)CheckAndConvertReturnValue(NativeSdk.GetParamter((int)ModeCommand));
        }

        /// <summary>
        /// Sets the registration mode to be left when the device goes through a mode changing cycle.
        /// </summary>
        /// <param name="mode">The mode which will be left when the device goes through a mode changing cycle.</param>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        public override void SetMode(EGuardTourDeviceMode mode)
        {
            // The "D" format writes the mode as a plain decimal number, for example
            // WithShiftsControl is sent as "2".
            SetParameter((int)ModeCommand, ((int)mode).ToString("D"));
        }

        /// <summary>
        /// Sets the timeout after which the device's flashlight will turn off.
        /// </summary>
        /// <param name="timeout">The timeout.</param>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        public override void SetFlashlightTimeout(TimeSpan timeout)
        {
            // Only whole seconds are sent and the fraction is dropped, so 90.7 seconds becomes 90.
            // A result of 0 counts as failure here, as in SetParameter.
            if (NativeSdk.SetModel((int)FlashlightTimeoutCommand, (int)timeout.TotalSeconds) <= 0)
                throw new DeviceOperationFailedException();
        }

        /// <summary>
        /// Sets the device's auto shut-down timeout to 0.
        /// </summary>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        public override void TurnOffAutoShutdown()
        {
            // The native result is not checked, so this method never raises
            // DeviceOperationFailedException.
            NativeSdk.SetModel((int)TurnOffAutoShutdownCommand, 0);
        }

        /// <summary>
        /// Writes the specified guard ID to the device making it available for guard authentication.
        /// If guard ID of '00000000` is written, the registration mode will be changed to non-mode-controlled registration.
        /// Additional authentication will be disabled if guard ID of '99999999' is written, and the device will have a wildcard guard ID.
        /// </summary>
        /// <param name="guardId">The guard ID.</param>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        public override void StartPatrol(string guardId)
        {
            // The guard ID is sent unchanged. The special IDs described above are interpreted by
            // the device, not by this code.
            SetParameter((int)PatrolStartCommand, guardId);
        }

        private void SetParameter(int param, string value)
        {
            // Both zero and negative native results count as failure. Here 0 is stricter than in
            // the checks that test only for a negative result.
            if (NativeSdk.SetParamter(param, value) <= 0)
                throw new DeviceOperationFailedException();
        }

        /// <summary>
        /// Writes guard IDs to the device making them available for guard authentication.
        /// If guard ID of '99999999' is written, the guard authentication will be disabled, and the device will have a specific ID.
        /// </summary>
        /// <param name="guardIds">The guard IDs.</param>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        public override void SetGuards(List<string> guardIds)
        {
            // Every ID is followed by CRLF, including the last, so ["1","2"] is sent as
            // "1\r\n2\r\n". An empty list sends an empty string rather than a lone CRLF. A null
            // list throws from Any.
            var guardsStr = guardIds.Any() ? string.Join(NewLine, guardIds) + NewLine : string.Empty;
            if (NativeSdk.SetGuard(guardsStr) <= 0)
                throw new DeviceOperationFailedException();
        }

        /// <summary>
        /// Closes a patrol that has been started with the StartPatrol method. Has no effect if a patrol hasn't been started via StartPatrol.
        /// </summary>
        /// <exception cref="Exceptions.DeviceOperationFailedException">The operation with the device failed.</exception>
        public override void ClosePatrol()
        {
            var state = NativeSdk.GetParamter((int) PatrolStateCommand);
            // A null or empty state means the read failed, so the patrol is not closed.
            if (string.IsNullOrEmpty(state))
                throw new DeviceOperationFailedException();

            // The state is comma-separated. The first field is the status, and the second is the
            // value passed back to close the patrol. A status other than 1 with no second field
            // throws IndexOutOfRangeException.
            var stateArr = state.Split(',').ToArray();
            if (Convert.ToInt32(stateArr[0]) != 1) // 1 means that no patrol was started
                SetParameter((int)PatrolCloseCommand, stateArr[1]);
        }

        /// <summary>
        /// Parses a record.
        /// </summary>
        /// <param name="record">The record.</param>
        /// <returns>Parsed record.</returns>
        protected override GuardTourDeviceRecord GetRecord(string record)
        {
            // The layout is a type letter, then a tag or person ID, then a 14-digit time. At least
            // three fields are required, otherwise indexing throws.
            var split = record.Split(',');
            var result = new GuardTourDeviceRecord();
            // Only "A" records fill Tag. Records "B" to "F" fill Person, and the other property
            // stays null.
            switch (split[0])
            {
                case "A":
                    result.Type = EGuardTourDeviceRecordType.NormalPatrol;
                    result.Tag = split[1];
                    break;
                case "B":
                    result.Type = EGuardTourDeviceRecordType.StartPatrol;
                    result.Person = split[1];
                    break;
                case "C":
                    result.Type = EGuardTourDeviceRecordType.ClosePatrol;
                    result.Person = split[1];
                    break;
                case "D":
                    result.Type = EGuardTourDeviceRecordType.WrongGuard;
                    result.Person = split[1];
                    break;
                case "E":
                    result.Type = EGuardTourDeviceRecordType.OperatorStartPatrol;
                    result.Person = split[1];
                    break;
                case "F":
                    result.Type = EGuardTourDeviceRecordType.OperatorClosePatrol;
                    result.Person = split[1];
                    break;
                default:
                    // GetRecords parses through Select and ToList, so one unknown letter aborts
                    // the whole read and no records are returned.
                    throw new ArgumentException(string.Format("Not supported event type {0}", split[0]));
            }
            result.Time = ParseTime(split[2]);
            return result;
        }
    }
}
