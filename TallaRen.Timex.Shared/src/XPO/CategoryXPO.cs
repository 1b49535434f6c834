/*
 * Persistent record, marked obsolete, that groups departments and employees under a name and can
 * point to one operator settings record. Scalar setters go through SetPropertyValue so XPO tracks
 * each change, and both collections come from GetCollection on named associations. GetEmps merges
 * the employees reached through departments with those linked directly.
 */
using System;
using TallaRen.Timex.Shared.XPO.Source.Operator;
using DevExpress.Xpo;
using System.Linq;
using System.Collections.Generic;
using TallaRen.Timex.Shared.CommonClasses;

namespace TallaRen.Timex.Shared.XPO
{
    [Log(true)]
    [Obsolete]
    public sealed class CategoryXPO : XPObject
    {

        #region Fields

        private string comment;
        private string name;
        private TimexOperatorSettingsXPO timexOperatorSettings;
        private bool satellite;

        #endregion

        #region Constructors

        public CategoryXPO(Session session) : base(session) { }

        #endregion

        #region Properties

        /// <summary>
        /// DbType NTEXT stores the comment in an unbounded text column instead of the
        /// default-length string column.
        /// </summary>
        [DXDisplayName(typeof(CategoryXPO), "Timex", "Comment"), DbType("NTEXT")]
        public string Comment { get { return comment; } set { SetPropertyValue(nameof(Comment), ref comment, value); } }
        /// <summary>
        /// XPO pairs the two ends of a many-to-many link by this association name, so the same
        /// string must be declared on the DepartmentXPO side.
        /// </summary>
        [Association("Categories-Departments")]
        public XPCollection<DepartmentXPO> Departments { get { return GetCollection<DepartmentXPO>(nameof(Departments)); } }
        [Association("Categories-Emploee")]
        public XPCollection<EmployerXPO> Emploee { get { return GetCollection<EmployerXPO>(nameof(Emploee)); } }
        [DXDisplayName(typeof(CategoryXPO), "Timex", "Title")]
        public string Name { get { return name; } set { SetPropertyValue<string>(nameof(Name), ref name, value); } }
        public bool Satellite { get { return satellite; } set { SetPropertyValue(nameof(Satellite), ref satellite, value); } }
        [Association("Categories-TimexOperatorSettings")]
        public TimexOperatorSettingsXPO TimexOperatorSettings { get { return timexOperatorSettings; } set { SetPropertyValue(nameof(TimexOperatorSettings), ref timexOperatorSettings, value); } }

        #endregion

        #region Public Methods

        /// <summary>
        /// Employees from every department (with the flag passed as true) plus directly linked
        /// employees; Union drops duplicates by reference equality.
        /// </summary>
        public IEnumerable<EmployerXPO> GetEmps(IEnumerable<EmployerXPO> emploee)
        {
            // Both SelectMany and Union run lazily, so the departments and employees are read only
            // when the caller enumerates the result.
            return Departments.SelectMany(dept => dept.GetEmployee(emploee, true), (dept, emp) => emp).Union(Emploee);
        }

        public override string ToString()
        {
            // Uses the field so a null name shows as an empty string.
            return name ?? string.Empty;
        }

        #endregion

    }
}
