using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.Monitoring.SubSubWindows
{
    /// <summary>
    /// An events window of a monitoring screen, with the colour of each event type it shows.
    /// </summary>
    public sealed class SubSubEventsWindowXPO : XPObject
    {
        public SubSubEventsWindowXPO(Session session) : base(session) { }

        [Association("SubSubEventsWindow-ViewSettings"), Aggregated]
        public XPCollection<SubSubEventsWindowViewSettingsXPO> ViewSettings
        {
            get { return GetCollection<SubSubEventsWindowViewSettingsXPO>(nameof(ViewSettings)); }
        }
    }
}
