/*
 * Stores a logical time zone: its name, a TimeZoneType taken from the SDK's EDefaultTimeZoneType,
 * and its intervals per day type. The SDKClass attribute gives the class its singular and plural
 * SDK names, and Notification names the provider class to use for it.
 */
using DevExpress.Xpo;
using TallaRen.Timex.SDKService.SDKClasses;
using TallaRen.Timex.Shared.CommonClasses.Attributes;
using TallaRen.Timex.Shared.CommonClasses.Attributes.Notification;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// A logical time zone: when access is allowed on each day type, or one of the two built in (always, never).
    /// </summary>
    [Notification(typeof(BaseNotificationProvider))]
    [SDKClass(FriendlyName = "LogicalTimeZone", FriendlyNameInPlural = "LogicalTimeZones")]
    public sealed class LogicalTimeZoneXPO : XPObject
    {
        private string name;
        private EDefaultTimeZoneType timeZoneType;

        public LogicalTimeZoneXPO(Session session) : base(session) { }

        public string Name
        {
            get { return name; }
            set { SetPropertyValue(nameof(Name), ref name, value); }
        }

        public EDefaultTimeZoneType TimeZoneType
        {
            get { return timeZoneType; }
            set { SetPropertyValue(nameof(TimeZoneType), ref timeZoneType, value); }
        }

        /// <summary>
        /// Aggregated, so deleting the zone deletes its intervals. XPO builds this collection on
        /// first access and keeps it matched with each interval's TimeZone reference, so setting
        /// that reference adds the interval here.
        /// </summary>
        [Association("LogicalTimeZone-Intervals"), Aggregated]
        public XPCollection<LogicalTimeZoneIntervalXPO> Intervals
        {
            get { return GetCollection<LogicalTimeZoneIntervalXPO>(nameof(Intervals)); }
        }
    }
}
