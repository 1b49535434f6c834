using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.ExternalSystems
{
    /// <summary>
    /// The service's own settings record of an external system object.
    /// </summary>
    public sealed class ExternalSystemObjectServiceSettings : XPObject
    {
        public ExternalSystemObjectServiceSettings(Session session) : base(session) { }
    }
}
