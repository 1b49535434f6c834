using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.Monitoring.Templates
{
    /// <summary>
    /// A template of the events windows: the product's own ones, or one an operator made.
    /// </summary>
    public sealed class EventsTemplateXPO : XPObject
    {
        private EType templateType;
        private FilterControlXPO filter;

        public EventsTemplateXPO(Session session) : base(session) { }

        public EType TemplateType
        {
            get { return templateType; }
            set { SetPropertyValue(nameof(TemplateType), ref templateType, value); }
        }

        /// <summary>
        /// The events the template's windows show.
        /// </summary>
        [Aggregated]
        public FilterControlXPO Filter
        {
            get { return filter; }
            set { SetPropertyValue(nameof(Filter), ref filter, value); }
        }

        public enum EType
        {
            Standard,
            UserTemplate
        }
    }
}
