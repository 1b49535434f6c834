using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// Badge printer settings of a workstation.
    /// </summary>
    public sealed class PrinterSettingsXPO : XPObject
    {
        public PrinterSettingsXPO(Session session) : base(session) { }
    }
}
