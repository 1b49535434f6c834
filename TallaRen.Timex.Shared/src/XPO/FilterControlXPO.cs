using DevExpress.Xpo;
using TallaRen.Timex.Shared.XPO.Events;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// A saved filter of reports, event views and rules. The employees and the areas it selects are each given
    /// by a criteria text on their class (as "[Otdel.Name] = 'Sales'"); a filter without one selects none.
    /// </summary>
    public sealed class FilterControlXPO : XPObject
    {
        private string employeesCriteria;
        private string areasCriteria;
        private bool tabTipiKorrektirovki;
        private bool tabAbsenceAdjustments;
        private bool tabEventAdjustments;

        public FilterControlXPO(Session session) : base(session) { }

        [Size(SizeAttribute.Unlimited)]
        public string EmployeesCriteria
        {
            get { return employeesCriteria; }
            set { SetPropertyValue(nameof(EmployeesCriteria), ref employeesCriteria, value); }
        }

        [Size(SizeAttribute.Unlimited)]
        public string AreasCriteria
        {
            get { return areasCriteria; }
            set { SetPropertyValue(nameof(AreasCriteria), ref areasCriteria, value); }
        }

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
