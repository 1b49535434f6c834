/*
 * Turns events read from the controller into stored database events and worktime marks.
 * ParseEvents filters the incoming events and passes each one to Store. Store resolves the event's
 * source element by walking the device's non-deleted descendants and reading each element's number
 * from its stored JSON settings, converts the time to UTC, and may add a worktime mark for the
 * reader's registration point. Everything goes into one unit of work, which is committed either
 * after each event or once at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using Newtonsoft.Json.Linq;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPO.Events;
using TallaRen.Timex.Shared.XPO.Events.WorktimeEvents;
using TallaRen.Timex.Shared.XPO.ExternalSystems;
using TallaRen.Timex.MelradexPlugin.Plugin.Properties;
using ControllerEvent = TallaRen.GalvoLor.Data.Event;
using EEventType = TallaRen.Timex.SDK.ExternalSystem.EEventType;

namespace TallaRen.Timex.MelradexPlugin.Realtime.EventsCreator
{
    /// <summary>
    /// Stores the controller's events as events of its elements (the door, reader, input or output
    /// the event names, else the controller), in the plugin's time zone. An access through a reader
    /// whose registration point counts that event also makes a worktime mark of the employee whose
    /// PIN is the account number. An event stored before (pushed and later read from the log) is
    /// left out by the commit.
    /// </summary>
    internal sealed class EventsParser
    {
        private readonly TimexUnitOfWork uow;
        private readonly ExternalSystemObjectXPO device;
        /// <summary>
        /// Decides whether ParseEvents commits after every event or only once.
        /// </summary>
        private readonly bool isRealtime;
        private readonly TimeZoneInfo timeZone;

        /// <param name="isRealtime">Realtime events are committed one by one, as they come; the events
        /// of the log together at the end.</param>
        public EventsParser(TimexUnitOfWork uow, ExternalSystemObjectXPO device, bool isRealtime)
        {
            this.uow = uow;
            this.device = device;
            this.isRealtime = isRealtime;
            // Taken once from the device's plugin settings. When no zone is stored, the machine's
            // local zone is used.
            timeZone = device.Plugin?.TimeZone?.TimeZoneInfo ?? TimeZoneInfo.Local;
        }

        public void ParseEvents(IEnumerable<ControllerEvent> events)
        {
            // Events that carry a LastLogNumber value are skipped; only those without one are
            // stored.
            foreach (var item in events.Where(item => item.LastLogNumber == null))
            {
                Store(item);
                if (isRealtime)
                {
                    uow.CommitChangesWithConstraint();
                }
            }

            // Runs in both modes, and also when there are no events at all.
            uow.CommitChangesWithConstraint();
        }

        private void Store(ControllerEvent item)
        {
            // Any code is cast, even one that has no enum member. Such a code is then translated
            // to ExternalSystemEvent, and its description shows the number.
            var type = (ControllerEvent.EEventType)item.EventParam;
            var source = FindElement(item.Source, item.SourceNumber) ?? device;
            // The controller's time is read as wall-clock time in the plugin's zone. For example,
            // 09:00 in a UTC+3 zone becomes 06:00 UTC. A time that falls into a daylight-saving
            // gap makes ConvertTimeToUtc throw.
            var timeUtc = TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(item.Time, DateTimeKind.Unspecified), timeZone);
            // The event keeps the controller's own time together with the plugin's zone, while the
            // worktime mark below uses the UTC value. A nonzero card number is appended to the
            // description, as in "AccessGranted, card 1234".
            new ExternalSystemEventXPO(uow)
            {
                Source = source,
                Type = Translate(type),
                ID = item.Number.ToString(),
                Description = item.CardNumber != 0 ? $"{type}, card {item.CardNumber}" : type.ToString()
            }.SetTZAndTimeInTZ(device.Plugin?.TimeZone, item.Time);

            // Only the access events carry the reader.
            var registrationPoint = item.ReaderNumber == null
                ? null
                : FindElement((byte)ControllerEvent.EEventSource.Reader, item.ReaderNumber.Value)?.Children.FirstOrDefault(child => child.Type == EType.RegistrationPoint && !child.IsDeleted);
            // countBy is null when the reader has no registration point that is not deleted, or
            // when that point has no stored settings.
            var countBy = registrationPoint == null ? null : Settings<RegistrationPointProperties>(registrationPoint)?.CountWorktimeEventBy;
            // && binds tighter than ||. With AccessGrantedEvent, every event that names this
            // reader counts, whatever its type; with AccessGrantedEnterOkEvent, only
            // AccessGrantedEnterOk counts. The employee is then looked up by a Pin equal to the
            // account number, and when none matches, no mark is made.
            var employee = countBy == CountWorktimeEventBy.AccessGrantedEvent || countBy == CountWorktimeEventBy.AccessGrantedEnterOkEvent && type == ControllerEvent.EEventType.AccessGrantedEnterOk
                ? uow.FindObject<EmployerXPO>(new BinaryOperator(nameof(EmployerXPO.Pin), item.AccountNumber))
                : null;
            if (employee != null)
            {
                // The mark's source is the registration point, not the reader, and its time is in
                // UTC.
                new WorktimeEvent2XPO(uow) { Employer = employee, Source = registrationPoint, EventType = WorktimeEvent2XPO.EEventType.Timestamp, TimeUTC = timeUtc };
            }
        }

        /// <summary>
        /// The controller's element of the event's source with that number.
        /// </summary>
        private ExternalSystemObjectXPO FindElement(byte source, int number)
        {
            EType[] types;
            switch ((ControllerEvent.EEventSource)source)
            {
                case ControllerEvent.EEventSource.Door:
                    types = new[] { EType.AccessPoint };
                    break;
                case ControllerEvent.EEventSource.Reader:
                    types = new[] { EType.Reader };
                    break;
                case ControllerEvent.EEventSource.Input:
                    types = new[] { EType.Input, EType.ExitButton, EType.DoorSensor };
                    break;
                case ControllerEvent.EEventSource.Relay:
                    // A relay number can match an output or an access point. The ordering below
                    // picks the output when both exist.
                    types = new[] { EType.Output, EType.AccessPoint };
                    break;
                default:
                    return null;
            }

            // Elements without settings never match, because their number is null. Among matches,
            // the earlier type in the array wins: for input number 3, an Input beats an ExitButton
            // or a DoorSensor with the same number.
            return Descendants(device).Where(item => types.Contains(item.Type) && Settings<NumberProperties>(item)?.Number == number)
                .OrderBy(item => Array.IndexOf(types, item.Type)).FirstOrDefault();
        }

        private static IEnumerable<ExternalSystemObjectXPO> Descendants(ExternalSystemObjectXPO parent)
        {
            // Recursive and depth-first. A deleted element hides its whole subtree.
            return parent.Children.Where(item => !item.IsDeleted).SelectMany(item => new[] { item }.Concat(Descendants(item)));
        }

        private static T Settings<T>(ExternalSystemObjectXPO element)
            where T : class
        {
            // The service settings take precedence; the UI settings are read only when the service
            // settings are null.
            var settings = element.ServiceSharedSettings ?? element.UISharedSettings;
            // ToObject fills only the properties that T has, so one settings JSON can be read as
            // NumberProperties or as RegistrationPointProperties.
            return string.IsNullOrEmpty(settings) ? null : JObject.Parse(settings).ToObject<T>();
        }

        private static EEventType Translate(ControllerEvent.EEventType type)
        {
            switch (type)
            {
                case ControllerEvent.EEventType.DoorOpened:
                case ControllerEvent.EEventType.DoorOpenedByCommand:
                case ControllerEvent.EEventType.DoorOpenedImpulseByCommand:
                    return EEventType.DoorWasOpened;
                case ControllerEvent.EEventType.DoorLeftOpen:
                    return EEventType.DoorLeftOpen;
                case ControllerEvent.EEventType.DoorBreak:
                    return EEventType.ExternalSystemIntrusion;
                case ControllerEvent.EEventType.InputActive:
                    return EEventType.ExternalSystemInputActivated;
                case ControllerEvent.EEventType.InputOk:
                    return EEventType.ExternalSystemInputDeactivated;
                case ControllerEvent.EEventType.InputBreakLine:
                case ControllerEvent.EEventType.InputShortCircuit:
                    return EEventType.ExternalSystemTamper;
                case ControllerEvent.EEventType.InputBreakLineFixed:
                case ControllerEvent.EEventType.InputShortCircuitFixed:
                    return EEventType.ExternalSystemTamperRestored;
                case ControllerEvent.EEventType.RelayActivated:
                case ControllerEvent.EEventType.RelayActivatedByCommand:
                case ControllerEvent.EEventType.RelayImpulseByCommand:
                    return EEventType.ExternalOutputActivate;
                case ControllerEvent.EEventType.RelayDeactivated:
                case ControllerEvent.EEventType.RelayDeactivatedByCommand:
                    return EEventType.ExternalOutputDeactivate;
                case ControllerEvent.EEventType.NoSupply:
                    return EEventType.ExternalSystemPowerFailure;
                case ControllerEvent.EEventType.OkSupply:
                    return EEventType.ExternalSystemPowerRestored;
                case ControllerEvent.EEventType.StartDevice:
                    return EEventType.DevicePowerUp;
                default:
                    // Access events and every other unlisted type end up here.
                    return EEventType.ExternalSystemEvent;
            }
        }
    }
}
