/*
 * Runs the ChangeAccessLevel rule through the plugin host on a store seeded by the constructor,
 * then reads the employees and queued operations back in a fresh unit of work. The seed holds a
 * seller in Sales and a bystander, each with one old level, plus an employee known only by PIN. It
 * also holds a terminal that supports increment uploads and a reader that does not. Settings
 * builds the rule's JSON, and Controls walks a control tree for the settings-screen test and for
 * other test classes.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Xpo;
using Newtonsoft.Json.Linq;
using TallaRen.Timex.GlobalLinksPlugin.ChangeAccessLevelOperation;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPO.Operation;
using TallaRen.Timex.Shared.XPO.Source.Devices;
using Xunit;

namespace Timex.Tests.GlobalLinks
{
    /// <summary>
    /// "ChangeAccessLevel": the employees of the saved filter and those the trigger's results name by PIN get
    /// the access levels (and card dates), and the devices an increment upload.
    /// </summary>
    public class ChangeAccessLevelTests : RuleHost
    {
        /// <summary>
        /// Oids captured at seeding: sales holds the seller's Oid, and the other fields hold the
        /// old level and the two levels the rule assigns.
        /// </summary>
        private int sales, oldLevel, level1, level2;

        public ChangeAccessLevelTests()
        {
            Store(uow =>
            {
                var department = new DepartmentXPO(uow) { Name = "Sales" };
                var old = new UrovenDostupaXPO(uow);
                var seller = new EmployerXPO(uow) { Pin = 1, LastName = "Seller", Otdel = department };
                seller.AccessLevels.Add(old);
                new EmployerXPO(uow) { Pin = 7, LastName = "Named" };
                var bystander = new EmployerXPO(uow) { Pin = 9, LastName = "Bystander" };
                bystander.AccessLevels.Add(old);
                new Device1XPO(uow) { Name = "Terminal" }.SupportedOperations.Add(Type(uow, OperationTypeXPO.ETypes.IncrementUploadDataOperation));
                // This device supports no operation, so it must not receive the increment upload.
                new Device1XPO(uow) { Name = "Reader" };
                (this.sales, this.oldLevel) = (seller.Oid, old.Oid);
                (this.level1, this.level2) = (new UrovenDostupaXPO(uow).Oid, new UrovenDostupaXPO(uow).Oid);
            });
        }

        [Fact]
        public void FilterAndTriggerEmployeesGetTheLevelsAndDatesAndDevicesAnIncrement()
        {
            var settings = this.Settings(1);

            // Pin 7 names an employee outside the filter, pin 555 names nobody, and the third
            // result is not JSON; the run still reports Executed.
            Assert.Equal("Executed", this.Run("ChangeAccessLevel", "execute", settings,
                "{\"Employee\":{\"Pin\":7}}", "{\"Employee\":{\"Pin\":555}}", "no result data"));

            using (var uow = new UnitOfWork())
            {
                var employees = new XPCollection<EmployerXPO>(uow).ToDictionary(item => item.Pin);
                foreach (var pin in new[] { 1, 7 })
                {
                    // The filtered seller and the named employee both end with exactly the two
                    // configured levels, so the seller's old level is replaced, not kept.
                    Assert.Equal(new[] { this.level1, this.level2 }, employees[pin].AccessLevels.Select(item => item.Oid).OrderBy(item => item));
                    Assert.Equal((new DateTime(2024, 1, 1), new DateTime(2024, 12, 31)), (employees[pin].CardValidStartDate, employees[pin].CardValidEndDate));
                }

                // The bystander is neither in Sales nor named by a trigger result, so his old
                // level and empty end date stay.
                Assert.Equal(new[] { this.oldLevel }, employees[9].AccessLevels.Select(item => item.Oid));
                Assert.Null(employees[9].CardValidEndDate);
                // Only Terminal supports the increment upload. It gets one operation whose
                // parameter lists the changed employees' Oids, the seller first and then the named
                // employee.
                Assert.Equal(new[] { $"IncrementUploadDataOperation Terminal {this.sales},{employees[7].Oid}" }, Operations());
            }
        }

        [Fact]
        public void IntervalTypeZeroKeepsTheCardDates()
        {
            // Gives the seller an end date, so the run below can show that interval type 0 leaves
            // it alone.
            Store(uow => new XPCollection<EmployerXPO>(uow).Single(item => item.Pin == 1).CardValidEndDate = new DateTime(2030, 1, 1));

            // No trigger results are passed here, so only the filter picks employees.
            this.Run("ChangeAccessLevel", "execute", this.Settings(0));

            using (var uow = new UnitOfWork())
            {
                var seller = uow.GetObjectByKey<EmployerXPO>(this.sales);
                Assert.Equal(new DateTime(2030, 1, 1), seller.CardValidEndDate);
                // A count of two means the configured pair replaced the single old level, even
                // though the dates were kept.
                Assert.Equal(2, seller.AccessLevels.Count);
            }
        }

        [Fact]
        public void SettingsControlEditsTheSettings()
        {
            using (var provider = new AccessLevelGeneralManager().GetUIProvider())
            {
                var plugin = provider.Get("ChangeAccessLevel");
                var changes = 0;
                plugin.OnSettingsChanged += () => changes++;
                plugin.SetSettings(this.Settings(1));
                var control = plugin.GetControl();

                // The control must give back exactly the settings it was handed; the actual JSON
                // is used as the failure message.
                Assert.True(JToken.DeepEquals(JObject.Parse(this.Settings(1)), JObject.Parse(plugin.GetSettings())), plugin.GetSettings());
                var levels = Controls(control).OfType<CheckedListBox>().Single();
                // Ticking the old level in the checked list adds its Oid to the AccessLevels array
                // next to the two already chosen.
                levels.SetItemChecked(levels.Items.Cast<UrovenDostupaXPO>().ToList().FindIndex(item => item.Oid == this.oldLevel), true);
                Assert.Equal(new[] { this.oldLevel, this.level1, this.level2 }, JObject.Parse(plugin.GetSettings())["AccessLevels"].Values<int>().OrderBy(item => item));
                Assert.True(changes > 0);
                // Hands the plugin back to the provider before the provider is disposed.
                provider.TakeAway(plugin);
            }
        }

        /// <summary>
        /// Builds the rule settings: the trigger PIN placeholder, a Sales-only employee filter, the
        /// two levels and the interval type. Type 0 sends null start and end dates; any other value
        /// sends a fixed one-year span.
        /// </summary>
        private string Settings(int timeIntervalType)
        {
            return new JObject
            {
                ["UseEmpFromTrigger"] = "%Employee.Pin%",
                ["Filter"] = "{\"EmployeesCriteria\":\"[Otdel.Name] = 'Sales'\",\"AreasCriteria\":null}",
                ["AccessLevels"] = new JArray(this.level1, this.level2),
                ["TimeIntervalType"] = timeIntervalType,
                ["StartDate"] = timeIntervalType == 0 ? null : (JToken)new DateTime(2024, 1, 1),
                ["EndDate"] = timeIntervalType == 0 ? null : (JToken)new DateTime(2024, 12, 31)
            }.ToString();
        }

        internal static System.Collections.Generic.IEnumerable<Control> Controls(Control control)
        {
            // Yields every descendant depth-first, each child before its own children, and leaves
            // out the starting control itself.
            return control.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(Controls(child)));
        }
    }
}
