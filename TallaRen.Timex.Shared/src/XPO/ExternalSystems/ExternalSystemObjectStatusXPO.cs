using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.ExternalSystems
{
    /// <summary>
    /// The status record of an external system object.
    /// </summary>
    public sealed class ExternalSystemObjectStatusXPO : XPObject
    {
        public ExternalSystemObjectStatusXPO(Session session) : base(session) { }
    }
}
