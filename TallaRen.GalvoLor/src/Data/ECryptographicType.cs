namespace TallaRen.GalvoLor.Data
{
    /// <summary>Contains data cryptographic types.</summary>
    public enum ECryptographicType
    {
        /// <summary>AES128.</summary>
        AES128 = 128,
        /// <summary>AES192.</summary>
        AES192 = 192,
        /// <summary>AES256.</summary>
        AES256 = 256
    }
}
