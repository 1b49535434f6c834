/*
 * Feeds ServiceOverstayPlugin a hand-built map of employee stays, a TimexUnitOfWork and a LevelDB
 * database in a temporary folder, then polls it through FillTriggerState. The constructor seeds
 * two employees and two areas and records a stay for each: Stayer in Lab, with a first event 30
 * minutes ago and a last event 1 minute ago, and Walker in Hall. Tests remove the MemoryCache
 * entry under the settings Id so that the next check is not held back. Dispose releases the unit
 * of work and the database folder before the base resets the store.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Runtime.Caching;
using LevelDB;
using Newtonsoft.Json.Linq;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.GlobalLinksPlugin.OverstayTrigger;
using TallaRen.Timex.GlobalLinksPlugin.OverstayTrigger.Service;
using TallaRen.Timex.SDK.GlobalLink.Service;
using TallaRen.Timex.Shared.XPO;
using Xunit;

namespace Timex.Tests.GlobalLinks
{
    /// <summary>
    /// "Overstay": fires for an employee of the filter whose stay in a filtered area has lasted past the limit,
    /// once per entry, checked at most every 10 s. The stays are those the provider seeds with its T-SQL query
    /// (SQL Server only), so the test hands the trigger the stays the query would give.
    /// </summary>
    public class OverstayTests : RuleHost
    {
        /// <summary>
        /// Employees with any positive PIN; areas named Lab only, so Hall is outside the filter.
        /// </summary>
        private const string Filter = "{\"EmployeesCriteria\":\"[Pin] > 0\",\"AreasCriteria\":\"[Name] = 'Lab'\"}";
        /// <summary>
        /// A unique folder per test instance for the LevelDB database, deleted in Dispose.
        /// </summary>
        private readonly string dbPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        /// <summary>
        /// Shared with the trigger, so a test's changes to a stay are seen by the next check.
        /// </summary>
        private readonly ConcurrentDictionary<EmployerXPO, EmployeeWalkingInfo> stays = new ConcurrentDictionary<EmployerXPO, EmployeeWalkingInfo>();
        private readonly TimexUnitOfWork uow;
        /// <summary>
        /// Taken once, so every stay time is relative to the same instant.
        /// </summary>
        private readonly DateTime now = DateTime.UtcNow;

        public OverstayTests()
        {
            Store(store =>
            {
                new EmployerXPO(store) { Pin = 1, LastName = "Stayer" };
                new EmployerXPO(store) { Pin = 2, LastName = "Walker" };
                new OblastXPO(store) { Name = "Lab" };
                new OblastXPO(store) { Name = "Hall" };
            });
            this.uow = new TimexUnitOfWork();
            var areas = this.uow.ControllerAreas.Collection.ToDictionary(item => item.Name);
            var employees = this.uow.ControllerEmployees.Collection.ToDictionary(item => item.Pin);
            this.stays[employees[1]] = new EmployeeWalkingInfo(areas["Lab"]) { FirstAreaEvent = this.now.AddMinutes(-30), LastAreaEvent = this.now.AddMinutes(-1) };
            // Walker's two-hour stay is in Hall, outside the area filter, so it never fires.
            this.stays[employees[2]] = new EmployeeWalkingInfo(areas["Hall"], this.now.AddHours(-2));
        }

        public override void Dispose()
        {
            this.uow.Dispose();
            // The folder exists only if a test opened the database.
            if (Directory.Exists(this.dbPath))
            {
                Directory.Delete(this.dbPath, true);
            }

            base.Dispose();
        }

        [Fact]
        public void FiresOncePerEntryAndNotMoreOftenThanEveryTenSeconds()
        {
            using (var db = new DB(this.dbPath, new Options { CreateIfMissing = true }))
            using (var trigger = new ServiceOverstayPlugin(this.uow, db, this.stays))
            {
                var id = Guid.NewGuid().ToString();
                trigger.SetSettings(Settings(id, true));

                // Stayer has been in Lab 30 minutes counted from the first event, past the
                // 10-minute limit, so the first check fires with one result.
                var state = Check(trigger);
                var result = JObject.Parse(state.ResultData.Single());
                Assert.True(state.IsTriggered);
                Assert.Equal((1, "Lab"), ((int)result["Employee"]["Pin"], (string)result["Area"]["Name"]));
                // The total is counted from the first event, so it falls between 30 and 31 minutes
                // depending on how long the test takes.
                Assert.InRange(TimeSpan.Parse((string)result["TotalTimeSpent"]), TimeSpan.FromMinutes(30), TimeSpan.FromMinutes(31));

                // An immediate second check does not fire.
                Assert.False(Check(trigger).IsTriggered);
                MemoryCache.Default.Remove(id);
                // With the cache entry gone the check runs, but the same entry is not reported
                // twice.
                Assert.False(Check(trigger).IsTriggered);
                // A changed first-event time, 20 minutes ago, counts as a new entry that is again
                // past the limit, so the next check fires.
                this.stays.Values.First(item => item.LastArea.Name == "Lab").FirstAreaEvent = this.now.AddMinutes(-20);
                MemoryCache.Default.Remove(id);
                Assert.True(Check(trigger).IsTriggered);
            }
        }

        [Fact]
        public void StayCountsFromTheLastEventUnlessFromTheFirstAndEndsAtTheMaximum()
        {
            using (var db = new DB(this.dbPath, new Options { CreateIfMissing = true }))
            using (var trigger = new ServiceOverstayPlugin(this.uow, db, this.stays))
            {
                trigger.SetSettings(Settings(Guid.NewGuid().ToString(), false));
                // Counting from the last event gives 1 minute, which is under the 10-minute limit.
                Assert.False(Check(trigger).IsTriggered);

                // Moves the entry to one minute beyond MaxOverstayLimit and switches to
                // first-event counting under a new Id; a stay past the maximum does not fire.
                this.stays.Values.First(item => item.LastArea.Name == "Lab").FirstAreaEvent = this.now - OverstayGeneralManager.MaxOverstayLimit - TimeSpan.FromMinutes(1);
                trigger.SetSettings(Settings(Guid.NewGuid().ToString(), true));
                Assert.False(Check(trigger).IsTriggered);
            }
        }

        [Fact]
        public void SettingsControlEditsTheSettingsAndTheResultFieldsAreListed()
        {
            using (var provider = new OverstayGeneralManager().GetUIProvider())
            {
                var plugin = provider.Get("Overstay");
                var settings = Settings("rule", true);
                plugin.SetSettings(settings);
                plugin.GetControl();

                Assert.True(JToken.DeepEquals(JObject.Parse(settings), JObject.Parse(plugin.GetSettings())), plugin.GetSettings());
                // The description data lists the result-field placeholders; nested fields are
                // listed, but the bare %Employee% object is not.
                var fields = plugin.GetDescriptionData().Select(item => item.Name).ToList();
                Assert.Contains("%Employee.Pin%", fields);
                Assert.Contains("%Employee.Department.Name%", fields);
                Assert.Contains("%Area.Name%", fields);
                Assert.Contains("%TotalTimeSpent%", fields);
                Assert.DoesNotContain("%Employee%", fields);
                provider.TakeAway(plugin);
            }
        }

        /// <summary>
        /// Polls once, returning a fresh TriggerState filled by the trigger.
        /// </summary>
        private static TriggerState Check(Trigger trigger)
        {
            var state = new TriggerState();
            trigger.FillTriggerState(state);
            return state;
        }

        private static string Settings(string id, bool handleByFirstEvent)
        {
            // AreaTimeLimit is a TimeSpan string, here 10 minutes.
            return new JObject { ["Id"] = id, ["Filter"] = Filter, ["HandleByFirstEvent"] = handleByFirstEvent, ["AreaTimeLimit"] = "00:10:00" }.ToString();
        }
    }
}
