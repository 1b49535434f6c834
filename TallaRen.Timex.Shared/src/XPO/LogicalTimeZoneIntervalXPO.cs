/*
 * One interval of a logical time zone. It is the single side of "LogicalTimeZone-Intervals", which
 * LogicalTimeZoneXPO.Intervals aggregates, so intervals are deleted together with their zone.
 */
using DevExpress.Xpo;
using TallaRen.Timex.SDKService.SDKClasses;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// One interval of a logical time zone: the day type, and start and end in milliseconds from midnight.
    /// </summary>
    public sealed class LogicalTimeZoneIntervalXPO : XPObject
    {
        private EDayType dayType;
        private long? start;
        private long? end;
        private LogicalTimeZoneXPO timeZone;

        public LogicalTimeZoneIntervalXPO(Session session) : base(session) { }

        public EDayType DayType
        {
            get { return dayType; }
            set { SetPropertyValue(nameof(DayType), ref dayType, value); }
        }

        /// <summary>
        /// Milliseconds from midnight, for example 09:00 is 9 × 3 600 000 = 32 400 000; null is
        /// allowed because the type is nullable.
        /// </summary>
        public long? Start
        {
            get { return start; }
            set { SetPropertyValue(nameof(Start), ref start, value); }
        }

        /// <summary>
        /// Same unit as Start; a whole day spans 24 × 3 600 000 = 86 400 000 ms.
        /// </summary>
        public long? End
        {
            get { return end; }
            set { SetPropertyValue(nameof(End), ref end, value); }
        }

        [Association("LogicalTimeZone-Intervals")]
        public LogicalTimeZoneXPO TimeZone
        {
            get { return timeZone; }
            set { SetPropertyValue(nameof(TimeZone), ref timeZone, value); }
        }
    }
}
