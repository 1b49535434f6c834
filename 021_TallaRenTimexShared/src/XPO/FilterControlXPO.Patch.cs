using DevExpress.Xpo;
using TallaRen.Timex.Shared.XPO.Events;

namespace TallaRen.Timex.Shared.XPO
{
    public sealed partial class FilterControlXPO
    {
        private bool tabTipiKorrektirovki;
        private bool tabAbsenceAdjustments;
        private bool tabEventAdjustments;

        /// <summary>
        /// The tab of adjustment types is shown (the tab before absence and event adjustments had their own).
        /// </summary>
        public bool TabTipiKorrektirovki
        {
            get { return tabTipiKorrektirovki; }
            set { SetPropertyValue(nameof(TabTipiKorrektirovki), ref tabTipiKorrektirovki, value); }
        }

        public bool TabAbsenceAdjustments
        {
            get { return tabAbsenceAdjustments; }
            set { SetPropertyValue(nameof(TabAbsenceAdjustments), ref tabAbsenceAdjustments, value); }
        }

        public bool TabEventAdjustments
        {
            get { return tabEventAdjustments; }
            set { SetPropertyValue(nameof(TabEventAdjustments), ref tabEventAdjustments, value); }
        }

        /// <summary>
        /// Which event types the filter shows.
        /// </summary>
        [Association("FilterControl-EventFilters"), Aggregated]
        public XPCollection<EventFilterXPO> EventFilters
        {
            get { return GetCollection<EventFilterXPO>(nameof(EventFilters)); }
        }
    }
}
