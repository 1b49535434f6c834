namespace TallaRen.GalvoLor.Data
{
    /// <summary>Contains input modes.</summary>
    public enum EInputMode
    {
        /// <summary>
        /// No mask.
        /// </summary>
        Demask = 0,

        /// <summary>
        /// Mask.
        /// </summary>
        Mask = 1
    }
}
