using TallaRen.Timex.GuardTourDeviceSDK.Enums;

namespace TallaRen.Timex.GuardTourDeviceSDK
{
    /// <summary>
    /// Represents an SDK compatible with V8 devices.
    /// </summary>
    public sealed class V8Sdk : V4V8SdkBase
    {
        /// <summary>
        /// Gets a value indicating what parameter specifies the patrol state.
        /// </summary>
        protected override EGuardTourDeviceCommand PatrolStateCommand
        {
            get { return EGuardTourDeviceCommand.V8PatrolState; }
        }

        /// <summary>
        /// Gets a value indicating what parameter specifies the patrol start.
        /// </summary>
        protected override EGuardTourDeviceCommand PatrolStartCommand
        {
            get { return EGuardTourDeviceCommand.V8PatrolStart; }
        }

        /// <summary>
        /// Gets a value indicating what parameter specifies the patrol closing.
        /// </summary>
        protected override EGuardTourDeviceCommand PatrolCloseCommand
        {
            get { return EGuardTourDeviceCommand.V8PatrolClose; }
        }

        /// <summary>
        /// Gets a value indicating what type of device is used.
        /// </summary>
        protected override EGuardTourDeviceCommand ConnectionTypeCommand
        {
            get { return EGuardTourDeviceCommand.V8Connection; }
        }

        /// <summary>
        /// Gets a value indicating what parameter specifies the distributor.
        /// </summary>
        protected override EGuardTourDeviceCommand DistributorCommand
        {
            get { return EGuardTourDeviceCommand.V8Distributor; }
        }

        /// <summary>
        /// Gets a value indicating what parameter specifies the registration mode.
        /// </summary>
        protected override EGuardTourDeviceCommand ModeCommand
        {
            get { return EGuardTourDeviceCommand.V8Mode; }
        }

        /// <summary>
        /// Gets a value indicating what parameter specifies the registration mode.
        /// </summary>
        protected override EGuardTourDeviceCommand SetModelCommand
        {
            get { return EGuardTourDeviceCommand.V8Model; }
        }

        /// <summary>
        /// Gets a value indicating what parameter specifies the flashlight timeout.
        /// </summary>
        protected override EGuardTourDeviceCommand FlashlightTimeoutCommand
        {
            // V4FlashlightTimeout and V8FlashlightTimeout share the value 0x52, so the V4 name
            // sends the same parameter number.
            get { return EGuardTourDeviceCommand.V4FlashlightTimeout; }
        }

        /// <summary>
        /// Gets a value indicating what parameter specifies the auto shut-down timeout.
        /// </summary>
        protected override EGuardTourDeviceCommand TurnOffAutoShutdownCommand
        {
            // This sends parameter 0x02, the V4 model parameter, not V8Model (0x39).
            // TurnOffAutoShutdown therefore writes 0 to 0x02 on V8 as well.
            get { return EGuardTourDeviceCommand.V4Model; }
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
            // This is an exact, case-sensitive comparison, stricter than the substring test used
            // for V4 and V5.
            return originalDistributor == distributorToCheck;
        }
    }
}
