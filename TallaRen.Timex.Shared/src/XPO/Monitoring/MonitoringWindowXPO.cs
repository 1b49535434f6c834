using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.Monitoring
{
    /// <summary>
    /// A monitoring window of a workstation, owned by it.
    /// </summary>
    public sealed class MonitoringWindowXPO : XPObject
    {
        private RabochayaStanciyaXPO station;

        public MonitoringWindowXPO(Session session) : base(session) { }

        [Association("Windows-Station")]
        public RabochayaStanciyaXPO Station
        {
            get { return station; }
            set { SetPropertyValue(nameof(Station), ref station, value); }
        }
    }
}
