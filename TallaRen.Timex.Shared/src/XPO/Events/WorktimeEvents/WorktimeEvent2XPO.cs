/*
 * Records a worktime mark of an employee at a source and exposes it through Event1XPO's virtual
 * accessors. The kind of mark is the stored EEventType, and TypeV is built from that value's name,
 * so renaming an enum member changes the type text of stored events.
 */
using System;
using TallaRen.Timex.Shared.XPO.Source;
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.Events.WorktimeEvents
{
    /// <summary>
    /// A worktime mark of an employee: coming, leaving, or a plain time stamp.
    /// </summary>
    public sealed class WorktimeEvent2XPO : Event1XPO
    {
        private EmployerXPO employer;
        private EEventType eventType;
        private SourceXPO source;
        private DateTime timeUTC;

        public WorktimeEvent2XPO(Session session) : base(session) { }

        public EmployerXPO Employer
        {
            get { return employer; }
            set { SetPropertyValue(nameof(Employer), ref employer, value); }
        }

        public EEventType EventType
        {
            get { return eventType; }
            set { SetPropertyValue(nameof(EventType), ref eventType, value); }
        }

        public SourceXPO Source
        {
            get { return source; }
            set { SetPropertyValue(nameof(Source), ref source, value); }
        }

        public DateTime TimeUTC
        {
            get { return timeUTC; }
            set { SetPropertyTimeUTC(ref timeUTC, value); }
        }

        /// <summary>
        /// Enum ToString on this [Flags] enum gives a single member's name (4 gives "Timestamp"), a
        /// comma-joined list for a combination (3 gives "Enter, Exit") and "0" for zero, since no
        /// member is 0.
        /// </summary>
        public override string TypeV => EventType.ToString();

        public override SourceXPO SourceV => Source;

        public override string DetailV => string.Empty;

        public override DateTime TimeUTCV => TimeUTC;

        public override EmployerXPO EmployerV => Employer;

        /// <summary>
        /// Stored by number: the values the SDK's EWorktimeEventType carries.
        /// </summary>
        [Flags]
        public enum EEventType
        {
            /// <summary>
            /// Each value is a separate bit, so combinations decode into their members without
            /// overlap.
            /// </summary>
            Enter = 1,
            Exit = 2,
            Timestamp = 4
        }
    }
}
