using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// A directed area of a working area, owned by it.
    /// </summary>
    public sealed class NapravlennayaOblastXPO : XPObject
    {
        private RabochayaOblastXPO rabochayaOblast;

        public NapravlennayaOblastXPO(Session session) : base(session) { }

        [Association("RabochayaOblast-NapravlennyeOblasti")]
        public RabochayaOblastXPO RabochayaOblast
        {
            get { return rabochayaOblast; }
            set { SetPropertyValue(nameof(RabochayaOblast), ref rabochayaOblast, value); }
        }
    }
}
