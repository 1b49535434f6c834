using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// A department; a company is a department too (CompanyXPO).
    /// </summary>
    public class DepartmentXPO : XPObject
    {
        private CompanyXPO company;

        public DepartmentXPO(Session session) : base(session) { }

        public CompanyXPO Company
        {
            get { return company; }
            set { SetPropertyValue(nameof(Company), ref company, value); }
        }

        [Association("Categories-Departments")]
        [Obsolete]
        public XPCollection<CategoryXPO> Categories
        {
            get { return GetCollection<CategoryXPO>(nameof(Categories)); }
        }

        /// <summary>
        /// The employees of the list that work in this department; with withCompanyStaff also those
        /// whose company is this one (for a company, its whole staff).
        /// </summary>
        public IEnumerable<EmployerXPO> GetEmployee(IEnumerable<EmployerXPO> employees, bool withCompanyStaff)
        {
            return employees.Where(item => item.Otdel == this || withCompanyStaff && item.Company == this);
        }
    }
}
