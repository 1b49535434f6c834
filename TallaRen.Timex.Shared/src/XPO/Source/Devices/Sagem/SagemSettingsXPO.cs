using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.Source.Devices.Sagem
{
    /// <summary>
    /// Sagem enrolment settings of a workstation.
    /// </summary>
    public sealed class SagemSettingsXPO : XPObject
    {
        public SagemSettingsXPO(Session session) : base(session) { }
    }
}
