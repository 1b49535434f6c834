using System;
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.Source.Operator
{
    /// <summary>
    /// The settings of an operator.
    /// </summary>
    public sealed class TimexOperatorSettingsXPO : XPObject
    {
        private bool isDefaultLayoutSaved;

        public TimexOperatorSettingsXPO(Session session) : base(session) { }

        /// <summary>
        /// The operator's screens have saved their default layout (ControlLayoutXPO) for this version.
        /// </summary>
        public bool IsDefaultLayoutSaved
        {
            get { return isDefaultLayoutSaved; }
            set { SetPropertyValue(nameof(IsDefaultLayoutSaved), ref isDefaultLayoutSaved, value); }
        }

        [Association("Categories-TimexOperatorSettings")]
        [Obsolete]
        public XPCollection<CategoryXPO> Categories
        {
            get { return GetCollection<CategoryXPO>(nameof(Categories)); }
        }
    }
}
