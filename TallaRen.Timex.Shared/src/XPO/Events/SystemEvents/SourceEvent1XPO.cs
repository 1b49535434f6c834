using System;
using DevExpress.Xpo;
using TallaRen.Timex.Shared.XPO.Source;

namespace TallaRen.Timex.Shared.XPO.Events.SystemEvents
{
    /// <summary>
    /// An event of a source with no more to it than the source and the time: the device connection events and
    /// the door blocked by a remote command.
    /// </summary>
    public abstract class SourceEvent1XPO : Event1XPO
    {
        private SourceXPO source;
        private DateTime timeUTC;

        protected SourceEvent1XPO(Session session) : base(session) { }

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

        public override string TypeV => GetType().Name;

        public override SourceXPO SourceV => Source;

        public override string DetailV => string.Empty;

        public override DateTime TimeUTCV => TimeUTC;
    }
}
