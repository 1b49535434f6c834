namespace TallaRen.GalvoLor.Data
{
    /// <summary>Contains possible operations with relay.</summary>
    public enum ERelayCommand
    {
        /// <summary>
        /// Deactive the relay.
        /// </summary>
        Deactive = 0,
        /// <summary>
        /// Activate the relay.
        /// </summary>
        Active = 1,
        /// <summary>
        /// Trigger the relay.
        /// </summary>
        Trigger = 2,
        /// <summary>
        /// Impulse command.
        /// </summary>
        Impulse = 3
    }
}
