using TallaRen.Timex.GuardTourDeviceSDK.Enums;
using System;

namespace TallaRen.Timex.GuardTourDeviceSDK
{
    /// <summary>
    /// Represents a record (logged time) as stored in a device.
    /// </summary>
    public sealed class GuardTourDeviceRecord
    {
        /// <summary>
        /// Gets or sets the type of the record.
        /// </summary>
        public EGuardTourDeviceRecordType Type { get; set; }

        /// <summary>
        /// Gets or sets the identifier of the logged location.
        /// </summary>
        public string Tag { get; set; }

        /// <summary>
        /// Gets or sets the identifier of the person.
        /// </summary>
        public string Person { get; set; }

        /// <summary>
        /// Gets or sets the time.
        /// </summary>
        public DateTime Time { get; set; }
    }
}
