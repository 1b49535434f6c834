using System.Collections.Generic;
using System.Linq;
using TallaRen.Timex.Shared.XPO;

namespace TallaRen.Timex.Common.ExternalSystems
{
    public static class DeviceInfoExtensions
    {
        /// <summary>
        /// The terminal's fingerprint algorithms, each with the name a user picks it by.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, FingerPrintType>> GetAlgos(this IDeviceInfo deviceInfo)
        {
            return (deviceInfo.FAlgoVersions ?? new FingerPrintType[0])
                .Select(item => new KeyValuePair<string, FingerPrintType>(item.ToString(), item));
        }

        /// <summary>
        /// How many characters of a name the terminal keeps: 24 where it shows names, else none.
        /// </summary>
        public static int MaxFioLength(this IDeviceInfo deviceInfo)
        {
            return deviceInfo.FVivodImeni ? 24 : 0;
        }
    }
}
