/*
 * Holds one photo verification window, which belongs to a workstation.
 */
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.PhotoEditor
{
    /// <summary>
    /// A photo verification window of a workstation, owned by it.
    /// </summary>
    public sealed class PhotoVerificationWindowPropsXPO : XPObject
    {
        private RabochayaStanciyaXPO rabochayaStanciya;

        public PhotoVerificationWindowPropsXPO(Session session) : base(session) { }

        /// <summary>
        /// Reference side of this link: setting it puts the window into that workstation's
        /// collection, and setting it to null takes the window out.
        /// </summary>
        [Association("RabochayaStanciya-PhotoVerificationWindowsProps")]
        public RabochayaStanciyaXPO RabochayaStanciya
        {
            get { return rabochayaStanciya; }
            set { SetPropertyValue(nameof(RabochayaStanciya), ref rabochayaStanciya, value); }
        }
    }
}
