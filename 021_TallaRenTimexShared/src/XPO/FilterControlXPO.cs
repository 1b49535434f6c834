using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// A saved filter of reports, event views and rules. The employees and the areas it selects are each given
    /// by a criteria text on their class (as "[Otdel.Name] = 'Sales'"); a filter without one selects none.
    /// </summary>
    public sealed partial class FilterControlXPO : XPObject
    {
        private string employeesCriteria;
        private string areasCriteria;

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
    }
}
