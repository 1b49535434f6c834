namespace TallaRen.Timex.GuardTourDeviceSDK.Enums
{
    /// <summary>
    /// Enumerates types of registration device records.
    /// </summary>
    public enum EGuardTourDeviceRecordType
    {
        /// <summary>
        /// Indicates a normal patrol.
        /// </summary>
        NormalPatrol = 0x00,

        /// <summary>
        /// Indicates that a patrol has started.
        /// </summary>
        StartPatrol = 0x01,

        /// <summary>
        /// Indicates that a patrol has closed.
        /// </summary>
        ClosePatrol = 0x02,

        /// <summary>
        /// Indicates that a guard had been logged in when there was no patrol start.
        /// </summary>
        WrongGuard = 0x03,

        /// <summary>
        /// Indicates that an operator has started a patrol.
        /// </summary>
        OperatorStartPatrol = 0x04,

        /// <summary>
        /// Indicates that an operator has closed a patrol.
        /// </summary>
        OperatorClosePatrol = 0x05
    }
}
