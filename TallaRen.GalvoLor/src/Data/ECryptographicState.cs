namespace TallaRen.GalvoLor.Data
{
    /// <summary>Contains enumeration of cryptographic states.</summary>
    public enum ECryptographicState : byte
    {
        /// <summary>
        /// No cryptography.
        /// </summary>
        TurnOff,
        /// <summary>
        /// Cryptographic transfer.
        /// </summary>
        TurnOn
    }
}
