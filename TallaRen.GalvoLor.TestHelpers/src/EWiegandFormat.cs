namespace TallaRen.GalvoLor.TestHelpers
{
    /// <summary>
    /// Формат wiegand данных
    /// </summary>
    public enum EWiegandFormat : byte
    {
        /// <summary>
        /// Pin
        /// </summary>
        Pin = 0x01,

        /// <summary>
        /// 26 бит (первые 12 - код, последние 13 - карта)
        /// </summary>
        Card26 = 0x04,

        /// <summary>
        /// 34 бита (первые 16 - код, последние 17 - карта)
        /// </summary>
        Card34 = 0x05,

        /// <summary>
        /// 64 бита (первые 32 - код, последние 33 - карта)
        /// </summary>
        Card64 = 0x06
    }
}
