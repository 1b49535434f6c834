namespace TallaRen.Timex.PullZKPlugin.Sdk
{
    using System.Collections.Generic;
    using TallaRen.Timex.Shared.XPO;

    /// <summary>
    /// Common stuff
    /// </summary>
    internal static class SdkCommon
    {
        /// <summary>
        /// SecInMonth and SecInYear use fixed 31-day months and a 372-day year (12 × 31), so a
        /// value can be split into year, month and day fields by plain division, for example 372 ×
        /// 86400 = 32140800 seconds per year.
        /// </summary>
        public const int SecInDay = 86400;
        public const int SecInHour = 3600;
        public const int SecInMin = 60;
        public const int SecInMonth = SecInDay * 31;
        public const int SecInYear = SecInDay * 372;

        /// <summary>
        /// Batch size limits; batches that carry templates are smaller, 20 employees against 50
        /// rows.
        /// </summary>
        public const int MaxBatchCount = 50;

        public const int MaxBatchEmpsCountWithTemplates = 20;

        /// <summary>
        /// Checks the ret value and throws exception if needed
        /// </summary>
        /// <param name="ret">Return value to check</param>
        public static void CheckRet(int ret)
        {
            // Only negative return codes are errors; zero and positive values pass, since some
            // calls return counts.
            if (ret < 0)
            {
                throw new DeviceException(ret);
            }
        }

        /// <summary>
        /// Used by devices, that can work in internal or custom mode
        /// </summary>
        /// <param name="type">enum in internal or custom mode</param>
        /// <param name="customFormat">format defined by user, if mode is custom</param>
        /// <returns>converted value</returns>
        public static string ConvertFromWiegandFormatType(this TerminalWiegandType type, string customFormat)
        {
            // Manual returns the user's format string unchanged, and any other value sends its
            // enum name as the format.
            return type == TerminalWiegandType.Manual ? customFormat : type.ToString();
        }

        /// <summary>
        /// Gets value from dictionary, throws exception if KeyNotFound
        /// </summary>
        /// <typeparam name="T">key type</typeparam>
        /// <param name="dict">dictionary</param>
        /// <param name="param">key</param>
        /// <returns>Converted with dictionary value</returns>
        internal static string GetDictValue<T>(IDictionary<T, string> dict, T param)
        {
            if (dict.ContainsKey(param))
            {
                return dict[param];
            }

            // A missing key raises the same DeviceException(-1) as a failed native call.
            throw new DeviceException(-1);
        }
    }
}
