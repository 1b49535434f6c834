using DevExpress.Xpo;
using TallaRen.Timex.Shared.XPO.Source;

namespace TallaRen.Timex.Common.Others
{
    /// <summary>
    /// The sources of events (devices, access points, outputs, workstations...) of a session.
    /// </summary>
    public class SourcesCollection : XPCollection<SourceXPO>
    {
    }
}
