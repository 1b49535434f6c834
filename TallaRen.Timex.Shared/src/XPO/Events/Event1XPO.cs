using System;
using TallaRen.Timex.Shared.XPO.Source;
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.Events
{
    /// <summary>
    /// Base of the stored events: the time at the source in its zone (TimeSource, TimeZone) beside
    /// the UTC time of the subclass, and the values every event shows (the ...V members).
    /// </summary>
    public abstract class Event1XPO : XPObject
    {
        private IntegrationKeyXPO integrationKey;
        private DateTime timeSource;
        private TimeZoneXPO timeZone;

        protected Event1XPO(Session session) : base(session) { }

        /// <summary>
        /// The time as the source's clock showed it, in TimeZone.
        /// </summary>
        public DateTime TimeSource
        {
            get { return timeSource; }
            set { SetPropertyValue(nameof(TimeSource), ref timeSource, value); }
        }

        public TimeZoneXPO TimeZone
        {
            get { return timeZone; }
            set { SetPropertyValue(nameof(TimeZone), ref timeZone, value); }
        }

        /// <summary>
        /// The key of the system that imported the event; none for the product's own events.
        /// </summary>
        public IntegrationKeyXPO IntegrationKey
        {
            get { return integrationKey; }
            set { SetPropertyValue(nameof(IntegrationKey), ref integrationKey, value); }
        }

        [Association("Event-GlobalLinkActivations")]
        public XPCollection<GlobalLinkActivationXPO> GlobalLinkActivations
        {
            get { return GetCollection<GlobalLinkActivationXPO>(nameof(GlobalLinkActivations)); }
        }

        public abstract string TypeV { get; }

        public abstract SourceXPO SourceV { get; }

        public abstract string DetailV { get; }

        public abstract DateTime TimeUTCV { get; }

        public virtual EmployerXPO EmployerV => null;

        /// <summary>
        /// Tells one event from another: its class, source, employee and UTC time.
        /// </summary>
        public virtual string UniqueKey => $"{GetType().Name}_{SourceV?.Oid}_{EmployerV?.Oid}_{TimeUTCV.Ticks}";

        /// <summary>
        /// Stores the UTC time of the subclass (property TimeUTC): a local time is converted, any
        /// other is taken as UTC.
        /// </summary>
        protected void SetPropertyTimeUTC(ref DateTime timeUTC, DateTime value)
        {
            var utc = value.Kind == DateTimeKind.Local ? value.ToUniversalTime() : DateTime.SpecifyKind(value, DateTimeKind.Utc);
            SetPropertyValue("TimeUTC", ref timeUTC, utc);
        }

        /// <summary>
        /// Records a time read in the given zone (the computer's own zone when none is given): the
        /// zone, the time as read and the UTC time.
        /// </summary>
        protected void SetTZAndTimeInTZ(ref DateTime timeUTC, TimeZoneXPO timeZone, DateTime timeInTimeZone)
        {
            TimeZone = timeZone;
            TimeSource = DateTime.SpecifyKind(timeInTimeZone, DateTimeKind.Unspecified);
            SetPropertyTimeUTC(ref timeUTC, TimeZoneInfo.ConvertTimeToUtc(TimeSource, timeZone?.TimeZoneInfo ?? TimeZoneInfo.Local));
        }
    }
}
