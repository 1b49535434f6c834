/*
 * Runs the panel element's jobs against the fixture's PanelServer and checks their results on both
 * sides. On the panel side the tests read its tables (`Rows`), named parameters (indexer), write
 * counters and door outputs. On the other side they read the `ExternalSystemEventXPO` rows in the
 * shared store. Most tests call `Reconfigure` first so the employees exist on the panel before
 * cards are swiped.
 */
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using TallaRen.Timex.PullZKPlugin.Plugin;
using TallaRen.Timex.PullZKPlugin.Sdk;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPO.Events;
using Xunit;

namespace Timex.Tests.PullZK
{
    /// <summary>
    /// The panel's jobs through its elements, against the panel stand-in.
    /// </summary>
    public class PanelJobsTests : PanelFixture
    {
        [Fact]
        public void TestConnectionReadsThePanelsParametersAndAWrongAddressFails()
        {
            // Set before the connection test so the configuration read afterwards has two doors
            // instead of the standard layout's four.
            Panel["LockCount"] = "2";
            Plugin.TestConnection(Lifetime);

            // The standard configuration follows the panel's own count of doors.
            var configuration = Plugin.GetConfiguration(Plugin.GetConfigurationControl(null, EAppearanceType.Default).GetSettings());
            Assert.Equal(("ST-VR041EM", 2), (configuration.Name, configuration.Children.Count(item => item.Type == EType.AccessPoint)));
            Panel.Dispose();
            Plugin.SetConnectionSettings(ConnectionSettings.Replace("127.0.0.1", "127.0.0.2"));
            Assert.Equal(-2, Assert.Throws<DeviceException>(() => Plugin.TestConnection(Lifetime)).ErrCode);
        }

        [Fact]
        public void SearchFindsThePanel()
        {
            var found = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, string>>>(
                Plugin.Search("{\"Address\":\"127.255.255.255\"}", Lifetime));

            Assert.Contains(found, item => item["SN"] == "VR041EM0001" && item["IP"] == "127.0.0.1" && item["Port"] == Panel.Port.ToString());
        }

        [Fact]
        public void FullUploadThenOnlyChangesAreSent()
        {
            Panel_.Reconfigure(Root, Lifetime);

            // The full upload sends both employees, with or without an access level.
            Assert.Equal(new[] { "1", "2" }, Panel.Rows("user").Select(row => row["Pin"]).OrderBy(item => item));
            Assert.Equal("100", Panel.Rows("user").Single(row => row["Pin"] == "1")["CardNo"]);
            // `Single` fails unless exactly one right was written, the one of PIN 1, the only
            // employee with an access level.
            var right = Panel.Rows("userauthorize").Single();
            Assert.Equal(("1", "1"), (right["Pin"], right["AuthorizeDoorId"]));
            Assert.Equal(2, Panel.Rows("timezone").Count);
            // Always (1) open all day on every day type, Never (0) closed.
            var zones = Panel.Rows("timezone").ToDictionary(row => row["TimezoneId"], row => string.Join(",", row.Where(item => item.Key.EndsWith("Time1")).Select(item => item.Value).Distinct()));
            Assert.Equal(("2359", "0"), (zones["1"], zones["0"]));
            // Taken from the door's `DoorUnlockTimeout` of 5.
            Assert.Equal("5", Panel["Door1Drivertime"]);
            Assert.Equal("4", Panel["Door1VerifyType"]);

            using (var uow = new UnitOfWork())
            {
                // Changes only the card of PIN 2, from 200 to 201.
                uow.FindObject<EmployerXPO>(new BinaryOperator("Pin", 2)).CardNumber = 201;
                uow.CommitChanges();
            }
            Root.SynchronizationStatus = ESynchronizationStatus.Synchronized;
            // The count of user-row writes is taken before synchronizing, so exactly one more
            // write proves only the changed employee was sent.
            var written = Panel.RowsWritten["user"];
            Panel_.SynchronizeConfiguration(Root, Lifetime);

            Assert.Equal(written + 1, Panel.RowsWritten["user"]);
            Assert.Equal("201", Panel.Rows("user").Single(row => row["Pin"] == "2")["CardNo"]);
        }

        [Fact]
        public void ChangedVeinTemplatesAreSentAgain()
        {
            // A full upload sends the first template; after the template changes, a plain
            // synchronization must overwrite it rather than keep the old one.
            SetVein("abc");
            Panel_.Reconfigure(Root, Lifetime);
            Assert.Equal("abc", Panel.Rows("fvtemplate").Single()["Template"]);

            SetVein("xyz");
            Root.SynchronizationStatus = ESynchronizationStatus.Synchronized;
            Panel_.SynchronizeConfiguration(Root, Lifetime);

            Assert.Equal(("1", "xyz"), (Panel.Rows("fvtemplate").Single()["Pin"], Panel.Rows("fvtemplate").Single()["Template"]));
        }

        private static void SetVein(string template)
        {
            using (var uow = new UnitOfWork())
            {
                // Edits the template with index 0 of PIN 1 and commits it, so the next upload
                // reads the new text from the store.
                uow.FindObject<EmployerXPO>(new BinaryOperator("Pin", 1)).VeinsTemplates.Single(item => item.Index == 0).Template = template;
                uow.CommitChanges();
            }
        }

        [Fact]
        public void EventsAreStoredAndDeletedFromThePanel()
        {
            Panel_.Reconfigure(Root, Lifetime);
            // Card 100 belongs to PIN 1, who has an access level, and card 200 to PIN 2, who has
            // none; the two are expected to become `DoorWasOpened` and `ExternalSystemEvent`, in
            // that order of the enum.
            Panel.Swipe("100", 1);
            Panel.Swipe("200", 1);

            // `ToList` runs through the whole result so every event is read before the store and
            // the panel are checked.
            Panel_.GetEvents(Root, System.DateTime.UtcNow, System.TimeZoneInfo.Utc, Lifetime).ToList();

            using (var uow = new UnitOfWork())
            {
                var events = new XPCollection<ExternalSystemEventXPO>(uow).ToList();
                Assert.Equal(new[] { EEventType.DoorWasOpened, EEventType.ExternalSystemEvent }, events.Select(item => item.Type).OrderBy(item => item).ToArray());
            }
            // Reading events is expected to remove them from the panel's transaction table.
            Assert.Empty(Panel.Rows("transaction"));
        }

        [Fact]
        public void RealtimeEventsAreStoredOnceWhileMonitoring()
        {
            // With monitoring off, a realtime poll after a swipe returns nothing and stores
            // nothing.
            Panel_.GetRealtimeEvents(Root, System.TimeZoneInfo.Utc, Lifetime);
            Panel.Swipe("100", 1);
            Assert.Empty(Panel_.GetRealtimeEvents(Root, System.TimeZoneInfo.Utc, Lifetime));
            Assert.Equal(0, new XPCollection<ExternalSystemEventXPO>(new UnitOfWork()).Count);

            Root.Element.SetSettings("{\"IsMonitoringEnabled\":true}");
            // Once monitoring is on, two polls in a row must store the pass only once.
            Panel_.GetRealtimeEvents(Root, System.TimeZoneInfo.Utc, Lifetime);
            Panel_.GetRealtimeEvents(Root, System.TimeZoneInfo.Utc, Lifetime);

            Assert.Equal(1, new XPCollection<ExternalSystemEventXPO>(new UnitOfWork()).Count);
        }

        [Fact]
        public void UnknownCardsOfOneSecondAreEachStoredOnceByRealtimeAndEvents()
        {
            Root.Element.SetSettings("{\"IsMonitoringEnabled\":true}");
            // Both swipes carry the same second; the two unknown cards must still give two events.
            var second = System.DateTime.UtcNow;
            Panel.Swipe("901", 1, second);
            Panel_.GetRealtimeEvents(Root, System.TimeZoneInfo.Utc, Lifetime);
            Panel.Swipe("902", 1, second);
            Panel_.GetRealtimeEvents(Root, System.TimeZoneInfo.Utc, Lifetime);
            Assert.Equal(2, new XPCollection<ExternalSystemEventXPO>(new UnitOfWork()).Count);

            // The later full event read must not store again the passes realtime already stored.
            Panel_.GetEvents(Root, System.DateTime.UtcNow, System.TimeZoneInfo.Utc, Lifetime).ToList();
            Assert.Equal(2, new XPCollection<ExternalSystemEventXPO>(new UnitOfWork()).Count);
        }

        [Fact]
        public void DoorsOpenCloseAndUnblock()
        {
            var door = (TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces.IOpenDoor)Door.Element;
            door.OpenDoor(Door, Lifetime);
            // Opening sets output 1 to the door's unlock timeout of 5.
            Assert.Equal(5, Panel.DoorOutputs[1]);

            ((TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces.IUnblockDoor)Door.Element).UnblockDoor(Door, Lifetime);
            // Unblocking drives the output to 255 and turns on normal-open.
            Assert.Equal((255, "1"), (Panel.DoorOutputs[1], Panel["Door1NormalOpen"]));

            ((TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces.ICloseDoor)Door.Element).CloseDoor(Door, Lifetime);
            // Closing zeroes the output but leaves `Door1NormalOpen` at "1".
            Assert.Equal((0, "1"), (Panel.DoorOutputs[1], Panel["Door1NormalOpen"]));
        }

        [Fact]
        public void RestartClearAlarmsAndImportVeins()
        {
            Panel_.Restart(Root, Lifetime);
            Panel_.ClearAlarms(Root, Lifetime);
            // Enrolls template "abc" for PIN 1 at index 2; importing index 3 finds nothing and
            // gives null.
            Panel.EnrollVein("1", 2, "abc");

            Assert.Equal((1, 1), (Panel.Restarts, Panel.AlarmsCleared));
            Assert.Equal("abc", Panel_.ImportVeins(Root, 1, 2, Lifetime));
            Assert.Null(Panel_.ImportVeins(Root, 1, 3, Lifetime));
        }

        [Fact]
        public void DefaultFirmwareUpdatesThePanelAndAnotherVersionFails()
        {
            // The plugin offers exactly one default firmware, and it passes its own check.
            var firmware = Panel_.GetDefaultFirmwares(Root).Single();
            Assert.True(Panel_.CheckFirmware(Root, firmware));

            Panel_.UpdateFirmware(Root, firmware, Lifetime);

            // The update sets the panel's firmware version and restarts it once.
            Assert.Equal(("AC Ver 4.7.8", 1), (Panel["FirmVer"], Panel.Restarts));
            firmware.Version = "AC Ver 9";
            Assert.Throws<System.Exception>(() => Panel_.UpdateFirmware(Root, firmware, Lifetime));
        }
    }
}
