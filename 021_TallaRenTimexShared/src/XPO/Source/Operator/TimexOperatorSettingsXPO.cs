using System;
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.Source.Operator
{
    /// <summary>
    /// The settings of an operator.
    /// </summary>
    public sealed partial class TimexOperatorSettingsXPO : XPObject
    {
        public TimexOperatorSettingsXPO(Session session) : base(session) { }

        [Association("Categories-TimexOperatorSettings")]
        [Obsolete]
        public XPCollection<CategoryXPO> Categories
        {
            get { return GetCollection<CategoryXPO>(nameof(Categories)); }
        }
    }
}
