using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// The status record of a device service.
    /// </summary>
    public sealed class ServiceStatusXPO : XPObject
    {
        public ServiceStatusXPO(Session session) : base(session) { }
    }
}
