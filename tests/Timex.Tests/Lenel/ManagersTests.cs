/*
 * Builds the post, company, department and employee managers over one unit of work and hands them
 * row objects directly, then checks the XPO objects they create. The managers are wired together:
 * departments get the companies manager, and employees get posts, companies and departments.
 * Because of this, posts, companies and departments are imported before employees so that lookups
 * find them. The constructor and Dispose reset the shared in-memory store, so each test starts
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.LenelPlugin.ExternalSystem.Settings;
using TallaRen.Timex.LenelPlugin.Lenel;
using TallaRen.Timex.LenelPlugin.Lenel.Classes;
using TallaRen.Timex.LenelPlugin.Lenel.Managers;
using TallaRen.Timex.Shared.XPO;
using Xunit;

namespace Timex.Tests.Lenel
{
    /// <summary>
    /// The import of companies, departments and employees, whose rows only SQL Server gives (raw
    /// T-SQL): the managers take the rows the reader would read.
    /// </summary>
    [Collection("DataStore")]
    public sealed class ManagersTests : IDisposable
    {
        private const string SystemId = "lenel-2";
        /// <summary>
        /// The reader is only passed to the managers, because the tests supply every row
        /// themselves.
        /// </summary>
        private readonly LinqReader reader = new LinqReader("Data Source=127.0.0.1,1;Initial Catalog=AccessControl");

        public ManagersTests()
        {
            InMemoryDataStore.Default.Reset();
        }

        public void Dispose()
        {
            InMemoryDataStore.Default.Reset();
        }

        [Fact]
        public void EmployeesGetTheirPostCompanyDepartmentAndNewestCard()
        {
            using (var uow = new TimexUnitOfWork())
            {
                // The schedule is committed first so that its Oid can be given as
                // DefaultSchedulerOid, and the test expects it to become the employee's schedule.
                var schedule = new GrafikRabotiXPO(uow);
                uow.CommitChanges();
                var importSettings = new ImportSettings { ImportPosts = true, ImportCompanies = true, ImportDepartments = true };
                var (posts, companies, departments, employees) = Managers(uow, importSettings, ElementSettings.EHierarchicalSort.DivisionToDepartment);
                posts.Import(new[] { new TitleL { ID = 3, Name = "Guard" } });
                companies.Import(new[] { new CompanyL { ID = 9, Name = "Acme" } });
                departments.Import(new[] { new DeptL { DivID = 1, DivName = "Security", DeptID = 2, DeptName = "Night shift", Company = 9 } });
                // Both cards belong to employee 5. The test expects the one activated later, card
                // 222 ending in 2031, to be the one kept.
                var cards = new[]
                {
                    new BadgeL { EmpId = 5, CardNum = 111, CardActivatedFrom = new DateTime(2020, 1, 1), CardDeactivatedFrom = new DateTime(2030, 1, 1) },
                    new BadgeL { EmpId = 5, CardNum = 222, CardActivatedFrom = new DateTime(2021, 1, 1), CardDeactivatedFrom = new DateTime(2031, 1, 1) },
                };
                var rows = new[]
                {
                    new EmpL { ID = 5, FirstName = "Ivan", LastName = "Petrov", TitleID = 3, LocationID = 9, DivID = 1, DeptID = 2 },
                    new EmpL { ID = 6, FirstName = "Guest", IsVisitor = true },
                };
                employees.Import(EmployeesManager.WithCards(rows, cards), new ElementSettings { DefaultSchedulerOid = schedule.Oid });

                // Single holds only if the visitor row with ID 6 creates no employee.
                var ivan = new XPCollection<EmployerXPO>(uow).Single();
                Assert.Same(ivan, employees.Find(5));
                Assert.Equal(("Ivan", "Petrov", "Guard", "Acme"), (ivan.Name, ivan.LastName, ivan.Doljnost.Name, ivan.Company.Name));
                // With DivisionToDepartment, the department Night shift becomes a child of the
                // division Security and takes the division row's company.
                Assert.Equal(("Night shift", "Security", "Acme"), (ivan.Otdel.Name, ivan.Otdel.Parent.Name, ivan.Otdel.Company.Name));
                Assert.Equal((222UL, new DateTime(2031, 1, 1)), (ivan.CardNumber, ivan.CardValidEndDate));
                Assert.Same(schedule, ivan.Grafik);
            }
        }

        [Fact]
        public void ADepartmentOverItsDivisionsAndTheDismissedDepartmentDismisses()
        {
            using (var uow = new TimexUnitOfWork())
            {
                // DepartmentToDivision reverses the nesting, so a division sits under its
                // department.
                var (_, _, departments, employees) = Managers(uow, new ImportSettings { ImportDepartments = true }, ElementSettings.EHierarchicalSort.DepartmentToDivision);
                departments.Import(new[]
                {
                    new DeptL { DivID = 1, DivName = "North", DeptID = 4, DeptName = "Dismissed" },
                    new DeptL { DivID = 2, DivName = "South", DeptID = 0 },
                });
                // Find(1, 4) returns the division node North, and its parent is the department
                // Dismissed.
                Assert.Equal(("North", "Dismissed"), (departments.Find(1, 4).Name, departments.Find(1, 4).Parent.Name));
                // With DeptID 0 there is no department above the division South, so it has no
                // parent.
                Assert.Null(departments.Find(2, 0).Parent);

                // The DismissedDepartment name matches the employee's department node North.
                // Importing employee 5 into it sets the dismissal date to today.
                var settings = new ElementSettings { DismissedDepartment = "North" };
                employees.Import(EmployeesManager.WithCards(new[] { new EmpL { ID = 5, DivID = 1, DeptID = 4 } }, new BadgeL[0]), settings);
                Assert.Equal(DateTime.Today, employees.Find(5).Uvolen);

                // Without OverwriteCompanyStructure an employee moved in Lenel keeps the department.
                employees.Import(EmployeesManager.WithCards(new[] { new EmpL { ID = 5, DivID = 2 } }, new BadgeL[0]), settings);
                // The second import names division 2, but the employee's department is still
                // North.
                Assert.Equal("North", employees.Find(5).Otdel.Name);
            }
        }

        private (PostsManager, CompaniesManager, DepartmentsManager, EmployeesManager) Managers(TimexUnitOfWork uow, ImportSettings importSettings,
            ElementSettings.EHierarchicalSort hierarchy)
        {
            // The companies manager is created before departments and employees because both take
            // it as an argument.
            var posts = new PostsManager(uow, reader, SystemId);
            var companies = new CompaniesManager(uow, reader, SystemId);
            var departments = new DepartmentsManager(uow, reader, SystemId, companies, hierarchy);
            return (posts, companies, departments, new EmployeesManager(uow, reader, SystemId, posts, companies, departments, importSettings));
        }
    }
}
