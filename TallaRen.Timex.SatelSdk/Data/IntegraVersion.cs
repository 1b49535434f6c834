using System.Text;

namespace TallaRen.Timex.SatelSdk.Data
{
    /// <summary>
    /// The panel's model and firmware, as the version command answers them.
    /// </summary>
    public class IntegraVersion
    {
        internal IntegraVersion(byte[] answer)
        {
            Type = answer[0];
            var version = Encoding.ASCII.GetString(answer, 1, 11);
            Version = $"{version[0]}.{version.Substring(1, 2)} " +
                      $"{version.Substring(3, 4)}-{version.Substring(7, 2)}-{version.Substring(9, 2)}";
            Language = answer[12];
            SettingsStoredInFlash = answer[13] == 0xFF;
        }

        /// <summary>
        /// The model code, e.g. 3 for INTEGRA 128, 72 for INTEGRA 256 PLUS.
        /// </summary>
        public int Type { get; }

        /// <summary>
        /// Firmware version and date, e.g. "1.19 2017-06-30".
        /// </summary>
        public string Version { get; }

        public int Language { get; }

        public bool SettingsStoredInFlash { get; }
    }
}
