using System;
using TallaRen.Timex.Shared.XPO.Source;
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.Events.AccessControlEvents
{
    /// <summary>
    /// Base of the access-control events (access granted or denied at a source): the employee, the
    /// card shown, the event's id in the system it came from and whether it arrived in realtime.
    /// </summary>
    public abstract class AccessControlEvent1XPO : Event1XPO
    {
        private ulong cardNumber;
        private EmployerXPO employer;
        private string id;
        private AuthType ident;
        private bool isRealtime;
        private bool isTimeValid;
        private SourceXPO source;
        private DateTime timeUTC;

        protected AccessControlEvent1XPO(Session session) : base(session) { }

        public EmployerXPO Employer
        {
            get { return employer; }
            set { SetPropertyValue(nameof(Employer), ref employer, value); }
        }

        public SourceXPO Source
        {
            get { return source; }
            set { SetPropertyValue(nameof(Source), ref source, value); }
        }

        public ulong CardNumber
        {
            get { return cardNumber; }
            set { SetPropertyValue(nameof(CardNumber), ref cardNumber, value); }
        }

        /// <summary>
        /// The event's id in the system it was imported from.
        /// </summary>
        public string ID
        {
            get { return id; }
            set { SetPropertyValue(nameof(ID), ref id, value); }
        }

        public bool IsRealtime
        {
            get { return isRealtime; }
            set { SetPropertyValue(nameof(IsRealtime), ref isRealtime, value); }
        }

        public DateTime TimeUTC
        {
            get { return timeUTC; }
            set { SetPropertyTimeUTC(ref timeUTC, value); }
        }

        /// <summary>
        /// How the person identified.
        /// </summary>
        public AuthType Ident
        {
            get { return ident; }
            set { SetPropertyValue(nameof(Ident), ref ident, value); }
        }

        /// <summary>
        /// Whether the time comes from a clock the source keeps right.
        /// </summary>
        public bool IsTimeValid
        {
            get { return isTimeValid; }
            set { SetPropertyValue(nameof(IsTimeValid), ref isTimeValid, value); }
        }

        public override SourceXPO SourceV => Source;

        public override string DetailV => Employer?.ToString() ?? CardNumber.ToString();

        public override DateTime TimeUTCV => TimeUTC;

        public override EmployerXPO EmployerV => Employer;

        public override string UniqueKey => $"{base.UniqueKey}_{CardNumber}_{ID}_{Ident}";

        public AccessControlEvent1XPO SetTZAndTimeInTZ(TimeZoneXPO tz, DateTime timeInTZ)
        {
            SetTZAndTimeInTZ(ref timeUTC, tz, timeInTZ);
            return this;
        }
    }
}
