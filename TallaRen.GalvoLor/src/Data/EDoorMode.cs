namespace TallaRen.GalvoLor.Data
{
    /// <summary>Contains possible states of door.</summary>
    public enum EDoorMode : byte
    {
        /// <summary>
        /// Normal mode.
        /// </summary>
        Normal      = 0,

        /// <summary>
        /// Blocked mode.
        /// </summary>
        Blocked     = 1,

        /// <summary>
        /// Unblocked mode.
        /// </summary>
        Unblocked   = 2
    }
}
