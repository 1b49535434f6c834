using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.PhotoEditor
{
    /// <summary>
    /// Photo verification settings of a workstation.
    /// </summary>
    public sealed class PhotoVerificationXPO : XPObject
    {
        public PhotoVerificationXPO(Session session) : base(session) { }
    }
}
