/*
 * Records an employee entering an area at a source, as an Event1XPO. The stored properties feed
 * the base class's virtual accessors: TypeV is the fixed "VhodVOblast", SourceV, TimeUTCV and
 * EmployerV return the stored values, and DetailV is the area's text.
 */
using System;
using TallaRen.Timex.Shared.XPO.Source;
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.Events.Oblast
{
    /// <summary>
    /// An employee entered an area, registered at a source.
    /// </summary>
    public sealed class VhodVOblastEvent1XPO : Event1XPO
    {
        private EmployerXPO employer;
        private OblastXPO oblast;
        private SourceXPO source;
        private DateTime timeUTC;

        public VhodVOblastEvent1XPO(Session session) : base(session) { }

        public EmployerXPO Employer
        {
            get { return employer; }
            set { SetPropertyValue(nameof(Employer), ref employer, value); }
        }

        public OblastXPO Oblast
        {
            get { return oblast; }
            set { SetPropertyValue(nameof(Oblast), ref oblast, value); }
        }

        public SourceXPO Source
        {
            get { return source; }
            set { SetPropertyValue(nameof(Source), ref source, value); }
        }

        public DateTime TimeUTC
        {
            get { return timeUTC; }
            // The time goes through the base class's SetPropertyTimeUTC rather than
            // SetPropertyValue, as the other event classes' TimeUTC setters do.
            set { SetPropertyTimeUTC(ref timeUTC, value); }
        }

        public override string TypeV => "VhodVOblast";

        public override SourceXPO SourceV => Source;

        /// <summary>
        /// With no area this is an empty string, not null; OblastXPO.ToString also gives an empty
        /// string when the area has no name.
        /// </summary>
        public override string DetailV => Oblast?.ToString() ?? string.Empty;

        public override DateTime TimeUTCV => TimeUTC;

        public override EmployerXPO EmployerV => Employer;
    }
}
