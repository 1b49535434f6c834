/*
 * Checks the event classes in two ways. Reflection over their SDKMultipleEventTypeAttribute
 * entries, which form the event type registry, needs no store. Live objects in the in-memory store
 * turn a local time in a zone into UTC, build unique keys, and compose display text. The store is
 * reset in the constructor, and the zone test reloads a committed door event to confirm its zone
 * was persisted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPO.Events;
using TallaRen.Timex.Shared.XPO.ExternalSystems;
using TallaRen.Timex.Shared.XPO.GuardTour;
using TallaRen.Timex.Shared.XPO.Source.Devices;
using Xunit;

namespace Timex.Tests.Shared
{
    /// <summary>
    /// The event classes: their entries in the event type registry, their times in a zone and in
    /// UTC, and what they show.
    /// </summary>
    [Collection("DataStore")]
    public class EventTests
    {
        /// <summary>
        /// The registry count and uniqueness checks below cover only these classes, so adding a
        /// class here, or an attribute on one of them, changes the expected 65.
        /// </summary>
        private static readonly Type[] EventClasses =
        {
            typeof(DeviceInputEventXPO), typeof(DeviceOutputEventXPO), typeof(DevicePowerEventXPO), typeof(DoorEventXPO),
            typeof(ExternalSystemEventXPO), typeof(GuardTourEventXPO)
        };

        public EventTests()
        {
            InMemoryDataStore.Default.Reset();
        }

        [Fact]
        public void EachEventTypeIsRegisteredWithItsNameColourAndTheQueriesOfItsClass()
        {
            // Each attribute instance becomes one (class, attribute) pair, because a single class
            // carries one attribute per event type it records.
            var entries = EventClasses.SelectMany(type => type.GetCustomAttributes<SDKMultipleEventTypeAttribute>().Select(item => (type, item))).ToList();

            Assert.Equal(65, entries.Count);
            Assert.Equal(entries.Count, entries.Select(entry => entry.item.Description).Distinct().Count());
            Assert.All(entries, entry =>
            {
                // Every Description must parse as an EEventType member name, and the other fields
                // derive from that value. For example, DoorLeftOpen gives DoorLeftOpenEvent,
                // DoorLeftOpenEvents, and a query "select OID from DoorEventXPO where Type="
                // followed by its integer value.
                var type = (EEventType) Enum.Parse(typeof(EEventType), entry.item.Description);
                Assert.Equal($"{type}Event", entry.item.FriendlyName);
                Assert.Equal($"{type}Events", entry.item.FriendlyNameInPlural);
                Assert.Equal(type, entry.item.CriteriaOperandValues["Type"]);
                Assert.Equal($"select OID from {entry.type.Name} where Type={(int) type}", entry.item.SqlOidSelectionQuery);
            });
            var panic = entries.Single(entry => entry.item.Description == nameof(EEventType.ExternalSystemPanic)).item;
            // The colour is stored as an HTML colour string, so the comparison goes through
            // ColorTranslator.
            Assert.Equal(ColorTranslator.FromHtml(SDKEventTypeAttribute.Alarm), panic.Color);
        }

        [Fact]
        public void TheRegistryCriteriaSelectTheStoredEventsOfTheirType()
        {
            using (var uow = new UnitOfWork())
            {
                new DoorEventXPO(uow) { Type = EEventType.DoorWasOpened, TimeUTC = new DateTime(2021, 1, 1) };
                new DoorEventXPO(uow) { Type = EEventType.DoorLeftOpen, TimeUTC = new DateTime(2021, 1, 2) };
                uow.CommitChanges();

                var leftOpen = typeof(DoorEventXPO).GetCustomAttributes<SDKMultipleEventTypeAttribute>().Single(item => item.Description == nameof(EEventType.DoorLeftOpen));
                // The attribute's operand map is turned into an AND of equality operators, the way
                // a consumer of the registry would filter. Only the left-open event of the two
                // committed matches.
                var found = new XPCollection<DoorEventXPO>(uow, CriteriaOperator.And(leftOpen.CriteriaOperandValues.Select(item => new BinaryOperator(item.Key, item.Value))));
                Assert.Equal(new DateTime(2021, 1, 2), found.Single().TimeUTC);
            }
        }

        [Fact]
        public void ATimeReadInAZoneIsStoredWithItsUtcTime()
        {
            using (var uow = new UnitOfWork())
            {
                // The zone has a fixed +3h offset and no daylight rules, so 12:00 local becomes
                // 09:00 UTC.
                var moscow = new TimeZoneXPO(uow) { TimeZoneInfo = TimeZoneInfo.CreateCustomTimeZone("UTC+3", TimeSpan.FromHours(3), "UTC+3", "UTC+3") };
                var source = new Device1XPO(uow);
                var local = new DateTime(2021, 6, 1, 12, 0, 0);

                // SetTime keeps the local time as TimeSource, stores TimeUTC with Kind Utc, and
                // records the zone.
                var door = new DoorEventXPO(uow) { Type = EEventType.DoorWasOpened, Source = source }.SetTime(moscow, local);
                Assert.Equal((local, new DateTime(2021, 6, 1, 9, 0, 0), DateTimeKind.Utc, moscow), (door.TimeSource, door.TimeUTC, door.TimeUTC.Kind, door.TimeZone));
                var power = new DevicePowerEventXPO(uow) { Type = EEventType.DevicePowerDown, Source = source }.SetTime(moscow, local);
                // Same time and source with a different class gives an equal TimeUTCV but a
                // different UniqueKey. The same class with only a different Type also gives a
                // different key.
                Assert.Equal(door.TimeUTCV, power.TimeUTCV);
                Assert.NotEqual(door.UniqueKey, power.UniqueKey);
                Assert.NotEqual(door.UniqueKey, new DoorEventXPO(uow) { Type = EEventType.DoorLeftOpen, Source = source }.SetTime(moscow, local).UniqueKey);

                // The external event reaches the same UTC time through SetTZAndTimeInTZ, and its
                // key ends with the type name and the ID.
                var external = new ExternalSystemEventXPO(uow) { Type = EEventType.ExternalSystemAlarm, ID = "7" }.SetTZAndTimeInTZ(moscow, local);
                Assert.Equal(door.TimeUTC, external.TimeUTC);
                Assert.EndsWith("__ExternalSystemAlarm_7", external.UniqueKey);
                uow.CommitChanges();
            }

            using (var uow = new UnitOfWork())
                Assert.Equal(TimeSpan.FromHours(3), new XPCollection<DoorEventXPO>(uow).First().TimeZone.TimeZoneInfo.BaseUtcOffset);
        }

        [Fact]
        public void GuardTourEventsShowTheGuardsCardOrWhereTheTourStarted()
        {
            using (var uow = new UnitOfWork())
            {
                var guard = new EmployerXPO(uow) { CardNumber = 123456 };
                // A check-point event shows the guard's card number after the label. When the card
                // number is 0, the number part is empty. An end event with no guard shows its
                // Description after the same label.
                var checkPoint = new GuardTourEventXPO(uow) { Type = EEventType.GT_CheckPointOK, Guard = guard, Description = "point" };
                Assert.Equal("Номер: 123456", checkPoint.DetailV);
                Assert.Same(guard, checkPoint.EmployerV);
                guard.CardNumber = 0;
                Assert.Equal("Номер: ", checkPoint.DetailV);
                Assert.Equal("Номер: point", new GuardTourEventXPO(uow) { Type = EEventType.GT_EndedOK, Description = "point" }.DetailV);

                // For GT_Started, the label depends on the Source class: a check point or a
                // device. Any other event type shows the bare Description.
                Assert.Equal("Пункт доступа: A", new GuardTourEventXPO(uow) { Type = EEventType.GT_Started, Source = new SourceCheckPointXPO(uow), Description = "A" }.DetailV);
                Assert.Equal("Устройство обхода: B", new GuardTourEventXPO(uow) { Type = EEventType.GT_Started, Source = new Device1XPO(uow), Description = "B" }.DetailV);
                Assert.Equal("C", new GuardTourEventXPO(uow) { Type = EEventType.DoorWasOpened, Description = "C" }.DetailV);
            }
        }
    }
}
