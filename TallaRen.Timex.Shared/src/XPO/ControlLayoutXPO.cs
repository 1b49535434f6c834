using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// A saved layout of a screen, valid for the program version that saved it.
    /// </summary>
    public sealed class ControlLayoutXPO : XPObject
    {
        private string version;

        public ControlLayoutXPO(Session session) : base(session) { }

        /// <summary>
        /// The full version of the program that saved the layout (VersionHelper.FullVersion).
        /// </summary>
        public string Version
        {
            get { return version; }
            set { SetPropertyValue(nameof(Version), ref version, value); }
        }
    }
}
