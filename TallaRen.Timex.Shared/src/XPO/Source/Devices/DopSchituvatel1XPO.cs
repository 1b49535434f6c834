/*
 * Describes an additional reader as an event source of its own, with a comment and the device it
 * is slave to.
 */
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.Source.Devices
{
    /// <summary>
    /// An additional reader, slave to a device.
    /// </summary>
    public sealed class DopSchituvatel1XPO : SourceXPO
    {
        private string comment;
        private Device1XPO vedomiy;

        public DopSchituvatel1XPO(Session session) : base(session) { }

        public string Comment
        {
            get { return comment; }
            set { SetPropertyValue(nameof(Comment), ref comment, value); }
        }

        /// <summary>
        /// A plain reference with no association attribute, so the device keeps no collection of
        /// its additional readers. Any lookup from a device to its readers has to query this
        /// property.
        /// </summary>
        public Device1XPO Vedomiy
        {
            get { return vedomiy; }
            set { SetPropertyValue(nameof(Vedomiy), ref vedomiy, value); }
        }
    }
}
