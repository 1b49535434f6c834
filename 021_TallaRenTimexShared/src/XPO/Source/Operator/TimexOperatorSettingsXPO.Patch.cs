using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.Source.Operator
{
    public sealed partial class TimexOperatorSettingsXPO
    {
        private bool isDefaultLayoutSaved;

        /// <summary>
        /// The operator's screens have saved their default layout (ControlLayoutXPO) for this version.
        /// </summary>
        public bool IsDefaultLayoutSaved
        {
            get { return isDefaultLayoutSaved; }
            set { SetPropertyValue(nameof(IsDefaultLayoutSaved), ref isDefaultLayoutSaved, value); }
        }
    }
}
