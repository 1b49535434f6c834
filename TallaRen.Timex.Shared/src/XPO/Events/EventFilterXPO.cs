/*
 * Stores one event-type row of a saved filter: which EventTypeXPO it covers and whether that
 * type's events are shown. FilterControl is the single side of the association that
 * FilterControlXPO.EventFilters aggregates, so these rows are deleted with their filter.
 */
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.Events
{
    /// <summary>
    /// Whether a filter shows the events of a type.
    /// </summary>
    public sealed class EventFilterXPO : XPObject
    {
        private EventTypeXPO eventType;
        private bool show;
        private FilterControlXPO filterControl;

        public EventFilterXPO(Session session) : base(session) { }

        public EventTypeXPO EventType
        {
            get { return eventType; }
            set { SetPropertyValue(nameof(EventType), ref eventType, value); }
        }

        public bool Show
        {
            get { return show; }
            set { SetPropertyValue(nameof(Show), ref show, value); }
        }

        /// <summary>
        /// XPO pairs this reference with FilterControlXPO.EventFilters by this exact name string,
        /// so both must change together.
        /// </summary>
        [Association("FilterControl-EventFilters")]
        public FilterControlXPO FilterControl
        {
            get { return filterControl; }
            set { SetPropertyValue(nameof(FilterControl), ref filterControl, value); }
        }
    }
}
