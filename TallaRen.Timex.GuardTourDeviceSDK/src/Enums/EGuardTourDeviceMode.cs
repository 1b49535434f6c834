namespace TallaRen.Timex.GuardTourDeviceSDK.Enums
{
    /// <summary>
    /// Enumerates registration device modes.
    /// </summary>
    public enum EGuardTourDeviceMode
    {
        /// <summary>
        /// Indicates registration mode without controlled shifts.
        /// </summary>
        WithoutShiftsControl = 1,
        Automatic = WithoutShiftsControl,

        /// <summary>
        /// Indicates registration mode with controlled shifts.
        /// </summary>
        WithShiftsControl = 2
    }
}
