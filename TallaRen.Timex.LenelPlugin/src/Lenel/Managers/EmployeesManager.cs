/*
 * Copies Lenel's employees into this system's EmployerXPO records, each matched by
 * ExternalSystemID and IntegrationID. WithCards pairs each employee with one badge, and Import
 * then creates or updates the record from that pair. Import links the post, company and department
 * through the other managers' Find methods. A post, company or department not yet imported is
 * found as null, so the employee is left without it.
 */
using System;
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
    /// Lenel's employees (not its visitors) with their active badge, post, company and department.
    /// An employee is this system's EmployerXPO of the same IntegrationID.
    /// </summary>
    internal sealed class EmployeesManager : CommonManager
    {
        private readonly CompaniesManager companiesManager;
        private readonly DepartmentsManager departmentsManager;
        private readonly ImportSettings importSettings;
        private readonly PostsManager postsManager;

        public EmployeesManager(TimexUnitOfWork unitOfWork, LinqReader lenelReader, string systemId, PostsManager postsManager,
            CompaniesManager companiesManager, DepartmentsManager departmentsManager, ImportSettings importSettings)
            : base(unitOfWork, lenelReader, systemId)
        {
            this.postsManager = postsManager;
            this.companiesManager = companiesManager;
            this.departmentsManager = departmentsManager;
            this.importSettings = importSettings;
        }

        protected override int CalcLenelObjectsCount() => LenelReader.GetEmployessCount();

        /// <summary>
        /// InTransaction also finds objects created in this unit of work but not yet committed.
        /// </summary>
        public EmployerXPO Find(int id) => Uow.FindObject<EmployerXPO>(PersistentCriteriaEvaluationBehavior.InTransaction,
            CriteriaOperator.And(new BinaryOperator(nameof(EmployerXPO.ExternalSystemID), SystemId), new BinaryOperator(nameof(EmployerXPO.IntegrationID), id.ToString())));

        /// <summary>
        /// The employees with these ids, each with its newest active badge (null: none).
        /// </summary>
        public List<KeyValuePair<EmpL, BadgeL>> GetEmployeesForUpdate(List<string> ids, List<BadgeL> cards)
            => ids.Any() ? WithCards(LenelReader.GetEmployees(0, 0, ids), cards) : new List<KeyValuePair<EmpL, BadgeL>>();

        /// <summary>
        /// Static, so a caller can pair employees with cards it read itself.
        /// </summary>
        public static List<KeyValuePair<EmpL, BadgeL>> WithCards(IEnumerable<EmpL> employees, IEnumerable<BadgeL> cards)
        {
            // Groups the cards by EmpId. An employee with no card gets an empty group, so
            // FirstOrDefault gives null for it.
            var cardsByEmployee = cards.ToLookup(item => item.EmpId);
            // Of two cards of one employee, the one with the later CardActivatedFrom is kept.
            return employees.Select(item => new KeyValuePair<EmpL, BadgeL>(item,
                cardsByEmployee[item.ID].OrderByDescending(card => card.CardActivatedFrom).FirstOrDefault())).ToList();
        }

        /// <summary>
        /// Creates or updates the employees. A new one gets the default schedule and working area of the
        /// settings; one in the dismissed department is dismissed, one out of it taken back. The post,
        /// company and department of an existing employee change only with OverwriteCompanyStructure.
        /// </summary>
        public void Import(IEnumerable<KeyValuePair<EmpL, BadgeL>> employees, ElementSettings settings)
        {
            // Visitors are skipped entirely, so their records are never created or changed.
            foreach (var pair in employees.Where(item => !item.Key.IsVisitor))
            {
                var emp = pair.Key;
                // Find sees uncommitted objects, so an employee listed twice in one batch updates
                // one record instead of creating two.
                var employee = Find(emp.ID);
                var isNew = employee == null;
                if (isNew)
                {
                    employee = Uow.ControllerEmployees.Create();
                    employee.ExternalSystemID = SystemId;
                    employee.IntegrationID = emp.ID.ToString();
                    // The default schedule and working area are set only at creation, so later
                    // imports keep what was changed by hand.
                    employee.Grafik = Uow.GetObjectByKey<GrafikRabotiXPO>(settings.DefaultSchedulerOid);
                    employee.OblastDostupa = Uow.GetObjectByKey<RabochayaOblastXPO>(settings.DefaultWorkingAreaOid);
                }

                // The name, table number and birth date are overwritten on every import.
                employee.Name = emp.FirstName;
                employee.LastName = emp.LastName;
                employee.MidName = emp.MidName;
                employee.TableNumber = emp.TableNumber;
                employee.DenRojdeniya = emp.DenRojdeniya;
                // An existing employee keeps the post, company and department it has unless
                // OverwriteCompanyStructure is set. With an import setting off, that link is not
                // touched at all.
                if (isNew || importSettings.OverwriteCompanyStructure)
                {
                    if (importSettings.ImportPosts)
                        employee.Doljnost = postsManager.Find(emp.TitleID);
                    if (importSettings.ImportCompanies)
                        employee.Company = companiesManager.Find(emp.LocationID);
                    if (importSettings.ImportDepartments)
                        employee.Otdel = departmentsManager.Find(emp.DivID, emp.DeptID);
                }

                // With no card, the number becomes 0 and both dates null, which clears a card kept
                // from an earlier import.
                var card = pair.Value;
                employee.CardNumber = card == null ? 0 : (ulong)card.CardNum;
                employee.CardValidStartDate = card?.CardActivatedFrom;
                employee.CardValidEndDate = card?.CardDeactivatedFrom;

                // Compares the department's Name, not its key, and an empty setting never
                // dismisses anyone. The department checked is the one the employee has after the
                // step above.
                var isDismissed = !string.IsNullOrEmpty(settings.DismissedDepartment) && employee.Otdel?.Name == settings.DismissedDepartment;
                // A dismissal date is set only once, so a second import does not move it. An
                // employee out of the dismissed department is taken back by clearing the date.
                if (isDismissed && employee.Uvolen == null)
                    employee.Uvolen = DateTime.Today;
                else if (!isDismissed)
                    employee.Uvolen = null;
            }

            // All changes of the batch are committed together, after the loop.
            Uow.CommitChangesWithConstraint();
        }
    }
}
