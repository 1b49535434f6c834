using TallaRen.Timex.GuardTourDeviceSDK.Enums;

namespace TallaRen.Timex.GuardTourDeviceSDK
{
    /// <summary>
    /// Represents an SDK compatible with V4 devices.
    /// </summary>
    public sealed class V4Sdk : V4V8SdkBase
    {
        /// <summary>
        /// Gets a value indicating what parameter specifies the patrol state.
        /// </summary>
        protected override EGuardTourDeviceCommand PatrolStateCommand
        {
            get { return EGuardTourDeviceCommand.V4PatrolState; }
        }

        /// <summary>
        /// Gets a value indicating what parameter specifies the patrol start.
        /// </summary>
        protected override EGuardTourDeviceCommand PatrolStartCommand
        {
            get { return EGuardTourDeviceCommand.V4PatrolStart; }
        }

        /// <summary>
        /// Gets a value indicating what parameter specifies the patrol closing.
        /// </summary>
        protected override EGuardTourDeviceCommand PatrolCloseCommand
        {
            get { return EGuardTourDeviceCommand.V4PatrolClose; }
        }

        /// <summary>
        /// Gets a value indicating what parameter specifies the device type when establishing a connection with the device.
        /// </summary>
        protected override EGuardTourDeviceCommand ConnectionTypeCommand
        {
            get { return EGuardTourDeviceCommand.V4Connection; }
        }

        /// <summary>
        /// Gets a value indicating what parameter specifies the distributor.
        /// </summary>
        protected override EGuardTourDeviceCommand DistributorCommand
        {
            get { return EGuardTourDeviceCommand.V4Distributor; }
        }

        /// <summary>
        /// Gets a value indicating what parameter specifies the registration mode.
        /// </summary>
        protected override EGuardTourDeviceCommand ModeCommand
        {
            get { return EGuardTourDeviceCommand.V4Mode; }
        }

        /// <summary>
        /// Gets a value indicating what parameter specifies the registration mode.
        /// </summary>
        protected override EGuardTourDeviceCommand SetModelCommand
        {
            // V4Model has the value 0x02, the same value as V4TurnOffAutoShutdown and V5Model, so
            // these names are interchangeable.
            get { return EGuardTourDeviceCommand.V4Model; }
        }

        /// <summary>
        /// Gets a value indicating what parameter specifies the flashlight timeout.
        /// </summary>
        protected override EGuardTourDeviceCommand FlashlightTimeoutCommand
        {
            get { return EGuardTourDeviceCommand.V4FlashlightTimeout; }
        }

        /// <summary>
        /// Gets a value indicating what parameter specifies the auto shut-down timeout.
        /// </summary>
        protected override EGuardTourDeviceCommand TurnOffAutoShutdownCommand
        {
            // This is the same parameter as SetModelCommand. TurnOffAutoShutdown writes 0 to it,
            // which clears every model bit, including record reading, until SetModel sets bits 0
            // and 1 again.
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
            // This is a substring test, so "12" is accepted inside "A12B". An empty original
            // distributor matches everything, and a null argument throws.
            return distributorToCheck.Contains(originalDistributor);
        }
    }
}
