/*
 * Ties one event type's colour setting to the events window that owns it. The window's
 * ViewSettings collection is Aggregated, so these settings are deleted with it.
 */
using DevExpress.Xpo;
using TallaRen.Timex.Shared.XPO.Events;

namespace TallaRen.Timex.Shared.XPO.Monitoring.SubSubWindows
{
    /// <summary>
    /// The colour of an event type in one events window.
    /// </summary>
    public sealed class SubSubEventsWindowViewSettingsXPO : EventViewSettingsXPO
    {
        private SubSubEventsWindowXPO window;

        public SubSubEventsWindowViewSettingsXPO(Session session) : base(session) { }

        [Association("SubSubEventsWindow-ViewSettings")]
        public SubSubEventsWindowXPO Window
        {
            get { return window; }
            set { SetPropertyValue(nameof(Window), ref window, value); }
        }
    }
}
