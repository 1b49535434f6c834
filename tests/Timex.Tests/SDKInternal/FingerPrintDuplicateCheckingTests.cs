/*
 * Runs FingerPrintDuplicateChecking on the ZKFinger engine against an in-memory store of 105
 * employees. Employee 102 holds Prints[1] and the others hold seeded noise. The first test expects
 * a match among stored prints and null when nothing matches. The second adds unsaved employees to
 * the unit of work holding the same prints and expects those to be returned.
 */
using System;
using System.Linq;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.SDKInternal.ZKSofware;
using TallaRen.Timex.Shared.XPO;
using Xunit;
using ZKFPEngXControl;

namespace Timex.Tests.SDKInternal
{
    /// <summary>
    /// A scanned print checked against the employees' stored and unsaved prints on the ZKFinger engine.
    /// </summary>
    [Collection("DataStore")]
    public class FingerPrintDuplicateCheckingTests
    {
        /// <summary>
        /// Byte i of the print with seed s is i*s+s, truncated to a byte. Seed 2 gives 2, 4, 6 and
        /// so on, and seeds 1 to 3 fill Prints[0] to Prints[2].
        /// </summary>
        private static readonly string[] Prints = Enumerable.Range(1, 3)
            .Select(seed => Convert.ToBase64String(Enumerable.Range(0, 64).Select(item => (byte) (item * seed + seed)).ToArray())).ToArray();

        public FingerPrintDuplicateCheckingTests()
        {
            // Resetting before each test gives every test the same stored employees.
            InMemoryDataStore.Default.Reset();
            using (var uow = new UnitOfWork())
            {
                // 105 employees with prints of their own, so the stored ones are checked in two batches.
                for (var i = 0; i < 105; i++)
                    AddPrint(new EmployerXPO(uow) { Name = "Employee " + i }, i == 102 ? Prints[1] : Noise(i));
                uow.CommitChanges();
            }
        }

        [Fact]
        public void FindsTheEmployeeWhoseStoredPrintMatchesAndNoneWhenNoPrintDoes()
        {
            using (var uow = new TimexUnitOfWork())
            {
                var checking = new FingerPrintDuplicateChecking(new ZKFPEngX(), uow);

                Assert.Equal("Employee 102", checking.ScannerDuplicateFingerprints(Prints[1])?.Name);
                Assert.Null(checking.ScannerDuplicateFingerprints(Prints[2]));
            }
        }

        [Fact]
        public void ChecksThePrintsNotYetSavedFirst()
        {
            using (var uow = new TimexUnitOfWork())
            {
                AddPrint(uow.ControllerEmployees.Create(), Prints[0]).Employer.Name = "New";
                AddPrint(uow.ControllerEmployees.Create(), Prints[1]).Employer.Name = "Also new";

                var checking = new FingerPrintDuplicateChecking(new ZKFPEngX(), uow);

                Assert.Equal("New", checking.ScannerDuplicateFingerprints(Prints[0]).Name);
                // "Also new" wins over the stored Employee 102, who holds the same print, so
                // unsaved prints are checked before stored ones.
                Assert.Equal("Also new", checking.ScannerDuplicateFingerprints(Prints[1]).Name);
            }
        }

        private static FingerPrintXPO AddPrint(EmployerXPO employee, string template)
        {
            // Uses the employee's first unused print slot and marks it used; First throws if every
            // slot is already in use.
            var print = employee.FingerPrints.First(item => !item.IsFingerPrint);
            print.IsFingerPrint = true;
            print.FingerWablon = template;
            return print;
        }

        private static string Noise(int seed)
        {
            // The Random is seeded with the employee's index, so each employee's noise is the same
            // in every run.
            var random = new Random(seed);
            return Convert.ToBase64String(Enumerable.Range(0, 64).Select(_ => (byte) random.Next(256)).ToArray());
        }
    }
}
