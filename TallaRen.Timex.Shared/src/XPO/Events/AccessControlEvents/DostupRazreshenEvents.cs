using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.Events.AccessControlEvents.DostupRazreshen
{
    /// <summary>
    /// Access granted.
    /// </summary>
    public sealed class DostupRazreshenEvent1XPO : AccessControlEvent1XPO
    {
        public DostupRazreshenEvent1XPO(Session session) : base(session) { }

        public override string TypeV => "DostupRazreshen";
    }

    /// <summary>
    /// Access granted under an emergency (the door was let open).
    /// </summary>
    public sealed class DostupRazreshenEmergencyCodeEventXPO : AccessControlEvent1XPO
    {
        public DostupRazreshenEmergencyCodeEventXPO(Session session) : base(session) { }

        public override string TypeV => "DostupRazreshenEmergencyCode";
    }
}
