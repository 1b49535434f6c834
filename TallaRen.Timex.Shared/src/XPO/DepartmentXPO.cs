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
        private string comment;
        private CompanyXPO company;
        private string externalSystemID;
        private string integrationID;
        private string name;
        private DepartmentXPO parent;

        public DepartmentXPO(Session session) : base(session) { }

        public string Name
        {
            get { return name; }
            set { SetPropertyValue(nameof(Name), ref name, value); }
        }

        /// <summary>
        /// The department this one belongs to; none for a department right under its company.
        /// </summary>
        public DepartmentXPO Parent
        {
            get { return parent; }
            set { SetPropertyValue(nameof(Parent), ref parent, value); }
        }

        /// <summary>
        /// The system the department was imported from, and its id there.
        /// </summary>
        public string ExternalSystemID
        {
            get { return externalSystemID; }
            set { SetPropertyValue(nameof(ExternalSystemID), ref externalSystemID, value); }
        }

        public string IntegrationID
        {
            get { return integrationID; }
            set { SetPropertyValue(nameof(IntegrationID), ref integrationID, value); }
        }

        public CompanyXPO Company
        {
            get { return company; }
            set { SetPropertyValue(nameof(Company), ref company, value); }
        }

        [Size(SizeAttribute.Unlimited)]
        public string Comment
        {
            get { return comment; }
            set { SetPropertyValue(nameof(Comment), ref comment, value); }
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

        public override string ToString()
        {
            return Name ?? string.Empty;
        }
    }
}
