using System.Collections.Generic;
using System.Linq;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.LenelPlugin.ExternalSystem.Settings;
using TallaRen.Timex.LenelPlugin.Lenel.Classes;
using TallaRen.Timex.Shared.XPO;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;

namespace TallaRen.Timex.LenelPlugin.Lenel.Managers
{
    /// <summary>
    /// Lenel's divisions and departments as a two-level department tree of each company: the
    /// division over its departments, or the department over its divisions, as the hierarchy setting
    /// says. A division or department of its own (the other id 0) is a top department.
    /// </summary>
    internal sealed class DepartmentsManager : CommonManager
    {
        private readonly CompaniesManager companiesManager;
        private readonly ElementSettings.EHierarchicalSort hierarchy;

        public DepartmentsManager(TimexUnitOfWork unitOfWork, LinqReader lenelReader, string systemId, CompaniesManager companiesManager,
            ElementSettings.EHierarchicalSort hierarchy)
            : base(unitOfWork, lenelReader, systemId)
        {
            this.companiesManager = companiesManager;
            this.hierarchy = hierarchy;
        }

        protected override int CalcLenelObjectsCount() => LenelReader.GetDepartmentsCount();

        /// <summary>
        /// The departments of the kind with these ids (null: all).
        /// </summary>
        public IEnumerable<DeptL> GetDepartmentsForImport(LinqReader.DepartmentKind kind, List<string> ids)
            => ids != null && !ids.Any() ? Enumerable.Empty<DeptL>() : LenelReader.GetDepartments(kind, ids);

        /// <summary>
        /// The department of an employee of the division and department (null when both are 0).
        /// </summary>
        public DepartmentXPO Find(int divisionId, int departmentId)
        {
            var levels = Levels(divisionId, null, departmentId, null);
            return levels.Count == 0 ? null : FindByKey(string.Join("/", levels.Select(item => item.Key)));
        }

        public void Import(IEnumerable<DeptL> departments)
        {
            foreach (var department in departments)
            {
                var levels = Levels(department.DivID, department.DivName, department.DeptID, department.DeptName);
                var company = companiesManager.Find(department.Company);
                DepartmentXPO parent = null;
                for (var level = 0; level < levels.Count; level++)
                {
                    var key = string.Join("/", levels.Take(level + 1).Select(item => item.Key));
                    var departmentXpo = FindByKey(key) ?? new DepartmentXPO(Uow) { ExternalSystemID = SystemId, IntegrationID = key };
                    departmentXpo.Name = levels[level].Value;
                    departmentXpo.Parent = parent;
                    departmentXpo.Company = company ?? departmentXpo.Company;
                    parent = departmentXpo;
                }
            }

            Uow.CommitChangesWithConstraint();
        }

        /// <summary>
        /// The levels, top first, each its key ("V1" for division 1, "D2" for department 2) and name;
        /// an id 0 has no level.
        /// </summary>
        private List<KeyValuePair<string, string>> Levels(int divisionId, string divisionName, int departmentId, string departmentName)
        {
            var division = new KeyValuePair<string, string>(divisionId == 0 ? null : "V" + divisionId, divisionName);
            var department = new KeyValuePair<string, string>(departmentId == 0 ? null : "D" + departmentId, departmentName);
            var levels = hierarchy == ElementSettings.EHierarchicalSort.DivisionToDepartment ? new[] { division, department } : new[] { department, division };
            return levels.Where(item => item.Key != null).ToList();
        }

        private DepartmentXPO FindByKey(string key) => Uow.FindObject<DepartmentXPO>(PersistentCriteriaEvaluationBehavior.InTransaction,
            CriteriaOperator.And(new BinaryOperator(nameof(DepartmentXPO.ExternalSystemID), SystemId), new BinaryOperator(nameof(DepartmentXPO.IntegrationID), key)));
    }
}
