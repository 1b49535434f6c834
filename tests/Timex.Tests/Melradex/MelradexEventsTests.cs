/*
 * Covers how controller events reach the data model. The "events" job stores each event as an
 * ExternalSystemEventXPO whose ID is the controller's event number, and it writes the last number
 * read into the panel's service settings so that the next run starts after it. With monitoring on,
 * events the controller pushes are stored as well, and each number is stored only once even if it
 * arrives both pushed and from the log. EventsParser is also called directly to show that an
 * access granted at a reader becomes a worktime mark. StoredEvents and LastEventNumber read the
 * results back with fresh units of work.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using Newtonsoft.Json.Linq;
using TallaRen.GalvoLor.Data;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.MelradexPlugin.Plugin.Properties;
using TallaRen.Timex.MelradexPlugin.Realtime.EventsCreator;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPO.Events;
using TallaRen.Timex.Shared.XPO.Events.WorktimeEvents;
using TallaRen.Timex.Shared.XPO.ExternalSystems;
using Xunit;
using EEventType = TallaRen.Timex.SDK.ExternalSystem.EEventType;

namespace Timex.Tests.Melradex
{
    /// <summary>
    /// The controller's events into the data model: the log collected after the last event read, and
    /// the events the controller pushes while monitoring is on.
    /// </summary>
    [Collection("DataStore")]
    public class MelradexEventsTests : MelradexFixture
    {
        [Fact]
        public void CollectsTheLogIntoEventsOfTheElementsAndGoesOnAfterTheLastEventRead()
        {
            // In the two-door preset, door 1's exit button is input 2. Its mask event is therefore
            // stored under the exit button element named with " 1".
            AddPreset(ConfigurationProperties.EConfigType.TwoDoor);
            var controller = Controller;
            controller.ActionDoor(1, EDoorCommand.Open);
            controller.ChangeInputState(2, EInputMode.Mask);

            Run("events", "ST-NC441");
            // Each entry reads "source name, event type, event number"; the door opening is event
            // 1 and the input masking event 2.
            Assert.Equal(new[] { $"{ResManager.PunktDostupa} 1 DoorWasOpened 1", $"{ResManager.ExitButton} 1 ExternalSystemEvent 2" }, StoredEvents());
            Assert.Equal(2, LastEventNumber());

            // Relay 3 has no element in the two-door tree, so its event is stored under the panel.
            controller.ChangeRelayState(3, ERelayCommand.Active);
            Run("events", "ST-NC441");
            Assert.Equal($"ST-NC441 ExternalOutputActivate 3", StoredEvents().Last());
            // Only one event is added, so the second run did not store events 1 and 2 again.
            Assert.Equal(3, StoredEvents().Length);
            Assert.Equal(3, LastEventNumber());
        }

        [Fact]
        public void StoresTheEventsTheControllerPushesWhileMonitoring()
        {
            AddPreset(ConfigurationProperties.EConfigType.OneDoor, true);
            // The delay lets the realtime job start listening before the block event happens.
            Task.Delay(1500).ContinueWith(_ => Controller.ActionDoor(1, EDoorCommand.Block));

            Run("realtime", "ST-NC441", "4");

            // Blocking is stored against the panel as a generic external-system event.
            Assert.Equal(new[] { "ST-NC441 ExternalSystemEvent 1" }, StoredEvents());
        }

        [Fact]
        public void EventsPushedWhileTheLogIsCollectedAreStoredOnce()
        {
            AddPreset(ConfigurationProperties.EConfigType.OneDoor, true);
            var controller = Controller;
            // Monitoring is on, so these twenty events are both pushed and kept in the log that
            // the "events" job reads.
            Enumerable.Range(0, 20).ToList().ForEach(_ => controller.ActionDoor(1, EDoorCommand.Block));

            Run("events", "ST-NC441");

            // Every number from 1 to 20 appears exactly once and in order.
            Assert.Equal(Enumerable.Range(1, 20).Select(number => $"ST-NC441 ExternalSystemEvent {number}"), StoredEvents());
        }

        [Fact]
        public void AnAccessAtAReaderMakesAWorktimeMarkOfTheEmployeeAtItsRegistrationPoint()
        {
            AddPreset(ConfigurationProperties.EConfigType.OneDoor);
            using (var uow = new TimexUnitOfWork())
            {
                // Pin 5 is the account number that the events below carry.
                var employee = new EmployerXPO(uow) { Name = "Anna", Pin = 5 };
                uow.CommitChanges();
                var time = new DateTime(2030, 5, 6, 7, 8, 9);
                // Two granted-access events are passed in, and Single below fails unless exactly
                // one worktime mark results.
                new EventsParser(uow, Element(uow, "ST-NC441"), false).ParseEvents(new[]
                {
                    new Event { Number = 7, EventParam = (byte) Event.EEventType.AccessGrantedEnterOk, Source = (byte) Event.EEventSource.Door, AccountNumber = 5, ReaderNumber = 1, Time = time },
                    new Event { Number = 8, EventParam = (byte) Event.EEventType.AccessGranted, Source = (byte) Event.EEventSource.Door, AccountNumber = 5, ReaderNumber = 1, Time = time }
                });

                var mark = new XPCollection<WorktimeEvent2XPO>(uow).Single();
                // Reader number 1 is the door's second reader, named with " 1". The mark's source
                // is the registration point under that reader.
                Assert.Equal((employee, ResManager.RegistrationPoint, ResManager.Reader + " 1"), (mark.Employer, mark.Source.Name, ((ExternalSystemObjectXPO) mark.Source).Parent.Name));
                // The event time is taken as local time and stored converted to UTC.
                Assert.Equal(TimeZoneInfo.ConvertTimeToUtc(time), mark.TimeUTC);
            }
        }

        private static string[] StoredEvents()
        {
            using (var uow = new UnitOfWork())
            {
                // IDs are parsed as numbers before sorting, so "10" comes after "9".
                return new XPCollection<ExternalSystemEventXPO>(uow).OrderBy(item => int.Parse(item.ID))
                    .Select(item => $"{item.Source.Name} {item.Type} {item.ID}").ToArray();
            }
        }

        private static int LastEventNumber()
        {
            using (var uow = new UnitOfWork())
            {
                // LastEventNumber is read from the panel's ServiceSettings JSON, where the
                // "events" job stores it.
                return (int) JObject.Parse(Element(uow, "ST-NC441").ServiceSettings.Settings)["LastEventNumber"];
            }
        }
    }
}
