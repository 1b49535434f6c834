using System;
using DevExpress.Xpo;
using TallaRen.Timex.Shared.XPO.Source;

namespace TallaRen.Timex.Shared.XPO.Source.TochkiRegistracii
{
    /// <summary>
    /// A registration point: a reader where employees register entering or leaving.
    /// </summary>
    public class TochkaRegistraciiXPO : SourceXPO
    {
        private RabochayaOblastXPO rabochayaOblastVixoda;
        private RabochayaOblastXPO rabochayaOblastVxoda;

        public TochkaRegistraciiXPO(Session session) : base(session) { }

        [Association("RabochayaOblast-Vixod")]
        [Obsolete]
        public RabochayaOblastXPO RabochayaOblastVixoda
        {
            get { return rabochayaOblastVixoda; }
            set { SetPropertyValue(nameof(RabochayaOblastVixoda), ref rabochayaOblastVixoda, value); }
        }

        [Association("RabochayaOblast-Vxod")]
        [Obsolete]
        public RabochayaOblastXPO RabochayaOblastVxoda
        {
            get { return rabochayaOblastVxoda; }
            set { SetPropertyValue(nameof(RabochayaOblastVxoda), ref rabochayaOblastVxoda, value); }
        }
    }
}
