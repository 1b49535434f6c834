using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.PhotoEditor
{
    /// <summary>
    /// Photo editor settings of a workstation.
    /// </summary>
    public sealed class PhotoEditorSettingsXPO : XPObject
    {
        public PhotoEditorSettingsXPO(Session session) : base(session) { }
    }
}
