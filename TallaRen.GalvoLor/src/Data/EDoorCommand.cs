namespace TallaRen.GalvoLor.Data
{
    /// <summary>Contains possible operations with door.</summary>
    public enum EDoorCommand
    {
        /// <summary>
        /// Close door.
        /// </summary>
        Close = 0,
        /// <summary>
        /// Open door.
        /// </summary>
        Open = 1,
        /// <summary>
        /// Block door.
        /// </summary>
        Block = 2,
        /// <summary>
        /// Unblock door.
        /// </summary>
        Unblock = 3,
        /// <summary>
        /// Trigger the relay.
        /// </summary>
        Trigger = 4,
        /// <summary>
        /// Impulse command.
        /// </summary>
        Impulse = 5
    }
}
