/*
 * Checks uploads through PluginHost. Reconfigure sends everything, and synchronize-configuration
 * sends only what changed against the snapshot kept in the data file. The constructor sets up a
 * calendar with one future and one past holiday, a Monday 09:00–18:00 time zone, and an access
 * level giving both readers CardOrPin in that zone. It adds three employees, two of whom hold the
 * level. The test reads everything back from the controller. It then changes one employee's card
 * and removes the other's account on the controller directly, so synchronization shows what it
 * resends.
 */
using System;
using System.Linq;
using DevExpress.Xpo;
using TallaRen.GalvoLor.Data;
using TallaRen.Timex;
using TallaRen.Timex.MelradexPlugin.Plugin.Properties;
using EDayType = TallaRen.Timex.SDKService.SDKClasses.EDayType;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPO.ExternalSystems;
using Xunit;

namespace Timex.Tests.Melradex
{
    /// <summary>
    /// Uploading the configuration and access data to the controller through PluginHost: all of it on
    /// reconfigure, what changed on synchronization, with the snapshot of the last upload kept in the
    /// data file.
    /// </summary>
    [Collection("DataStore")]
    public class MelradexUploadTests : MelradexFixture
    {
        public MelradexUploadTests()
        {
            AddPreset(ConfigurationProperties.EConfigType.OneDoor);
            using (var uow = new UnitOfWork())
            {
                var calendar = new CalendarXPO(uow);
                calendar.AddPrazdnik(DateTime.Today.AddDays(10));
                // Only the future holiday is read back from the controller after the upload.
                calendar.AddPrazdnik(DateTime.Today.AddDays(-10));
                var office = new LogicalTimeZoneXPO(uow) { Name = "Office" };
                // Start and End are in milliseconds: 9 × 3600000 is 09:00 and 18 × 3600000 is
                // 18:00.
                office.Intervals.Add(new LogicalTimeZoneIntervalXPO(uow) { DayType = EDayType.Monday, Start = 9 * 3600000, End = 18 * 3600000 });
                var staff = new UrovenDostupaXPO(uow);
                new[] { ResManager.Reader, ResManager.Reader + " 1" }.ToList().ForEach(reader => staff.SubAccessLevels.Add(new SubAccessLevelXPO(uow)
                {
                    ExternalSystem = Element(uow, reader), IdentificationMode = EIdentificationMode.CardOrPin, TimeZone = office
                }));
                new EmployerXPO(uow) { Name = "Anna", Pin = 5, CardNumber = 1001, Password = "1234" }.AccessLevels.Add(staff);
                new EmployerXPO(uow) { Name = "Boris", Pin = 6, CardNumber = 1002 }.AccessLevels.Add(staff);
                // This employee has no access level, so the controller ends up with two accounts.
                new EmployerXPO(uow) { Name = "Clara", Pin = 7, CardNumber = 1003 };
                uow.CommitChanges();
            }
        }

        [Fact]
        public void ReconfigureUploadsAllAndSynchronizationOnlyWhatChangedSinceTheStoredSnapshot()
        {
            Run("reconfigure", "ST-NC441");

            var controller = Controller;
            // Accounts on the controller are numbered by the employees' pins.
            Assert.Equal(new[] { 5, 6 }, new[] { 5, 6 }.Select(number => controller.ReadAccount(number)).Select(item => item.Number));
            // The card PIN 1234 comes from the employee's Password "1234".
            Assert.Equal((1001ul, 1234, 1), (controller.ReadAccount(5).Card1Number, controller.ReadAccount(5).Card1Pin, controller.ReadAccount(5).AccessLevel1));
            Assert.Equal(2, controller.ReadAccountCount());
            var level = controller.ReadAccessLevel(1).ZoneAndAccessModes;
            // Both readers of the access level appear in it, as reader numbers 0 and 1.
            Assert.Equal(new byte[] { 0, 1 }, level.Select(item => item.ReaderNumber).OrderBy(item => item));
            Assert.All(level, item => Assert.Equal((AccessLevel.ZoneAndAccessMode.EAccessMode.CardOrPin, (byte) 1), (item.AccessMode, item.ZoneNumber)));
            // Time zone 1 uses interval 1 on Mondays, and that interval spans 09:00 to 18:00.
            Assert.Equal(new ushort[] { 1 }, controller.ReadTimeZone(1).MondayIntervals);
            Assert.Equal((new TimeSpan(9, 0, 0), new TimeSpan(18, 0, 0)), (controller.ReadTimeInterval(1).Start, controller.ReadTimeInterval(1).Stop));
            var door = controller.ReadDoor(0);
            // Door 0 takes its readers 0 and 1 and inputs 0 and 1 from the tree, with an unblock
            // interval of 50.
            Assert.Equal((0, 1, 0, 1, 50), (door.ReaderNumber, door.Reader2Number, door.ExitInputNumber, door.DoorSensorInputNumber, door.UnblockInterval));
            // The two inputs are the exit button and the door sensor.
            Assert.Equal(2, controller.ReadInputCount());
            Assert.Equal(new[] { DateTime.Today.AddDays(10) }, controller.ReadHolidays());
            Assert.Equal(8, controller.ReaderIndicatorsCount());
            Assert.Equal(0xFFu, controller.LoadReaderIndicator(Event.EEventType.AccessGranted).GreenLed.Mask);
            Assert.Equal(0xF0u, controller.LoadReaderIndicator(Event.EEventType.AccessDeniedLevel).RedLed.Mask);
            // Reconfigure also sets the controller's clock.
            Assert.InRange(controller.GetTime(), DateTime.Now.AddSeconds(-1), DateTime.Now.AddSeconds(3));

            using (var uow = new UnitOfWork())
            {
                // Changes the card of the employee with pin 6 from 1002 to 2002.
                uow.FindObject<EmployerXPO>(new DevExpress.Data.Filtering.BinaryOperator("Pin", 6)).CardNumber = 2002;
                uow.CommitChanges();
            }
            // The account is removed on the controller directly, so the stored snapshot still
            // lists it.
            controller.RemoveAccount(5);
            Run("synchronize-configuration");

            // Only Boris's changed account went to the controller; Anna's, the same as in the stored
            // snapshot, was not sent again.
            Assert.Equal(2002ul, controller.ReadAccount(6).Card1Number);
            // Only one account remains, so account 5 was not sent again.
            Assert.Equal(1, controller.ReadAccountCount());
        }
    }
}
