/*
 * Stores one device input event as a DevExpress XPO object tied to a Session, holding a source, a
 * UTC time, an event type and a description. The class attributes register it for eight event
 * types, each tagged Warning, Green or Common, and attach a notification provider. Setters go
 * through base-class helpers rather than assigning fields, so the session sees each change before
 * saving. The V-suffixed overrides hand the same values to code that only knows the base event
 * type.
 */
using System;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.Shared.CommonClasses.Attributes;
using TallaRen.Timex.Shared.CommonClasses.Attributes.Notification;
using TallaRen.Timex.Shared.XPO.Source;
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.Events
{
    /// <summary>
    /// Each attribute pairs one EEventType with a category: the _Good variants are Green, their
    /// plain counterparts Warning, and the rest Common.
    /// </summary>
    [SDKMultipleEventType(SDKEventTypeAttribute.Warning, EEventType.ControllerPanelStatusEvent, @"DeviceInputEventXPO")]
    [SDKMultipleEventType(SDKEventTypeAttribute.Green, EEventType.ControllerPanelStatusEvent_Good, @"DeviceInputEventXPO")]
    [SDKMultipleEventType(SDKEventTypeAttribute.Warning, EEventType.ControllerPanelStatusSignal, @"DeviceInputEventXPO")]
    [SDKMultipleEventType(SDKEventTypeAttribute.Green, EEventType.ControllerPanelStatusSignal_Good, @"DeviceInputEventXPO")]
    [SDKMultipleEventType(SDKEventTypeAttribute.Common, EEventType.UnrecognizedEvent, @"DeviceInputEventXPO")]
    [SDKMultipleEventType(SDKEventTypeAttribute.Common, EEventType.NonAlarmCommandReceived, @"DeviceInputEventXPO")]
    [SDKMultipleEventType(SDKEventTypeAttribute.Common, EEventType.NonAlarmCommandDone, @"DeviceInputEventXPO")]
    [SDKMultipleEventType(SDKEventTypeAttribute.Common, EEventType.InterfaceConnected, @"DeviceInputEventXPO")]
    [Notification(typeof(MultipleNotificationProvider))]
    public sealed class DeviceInputEventXPO : Event1XPO
    {
        private string description;
        private SourceXPO source;
        private DateTime timeUTC;
        private EEventType type;

        /// <summary>
        /// The session passes straight to the base, so the object loads and saves through it.
        /// </summary>
        public DeviceInputEventXPO(Session session)
            : base(session)
        {
        }

        [SDKProperty]
        [DXDisplayName(typeof(DeviceInputEventXPO), @"Timex", @"Type")]
        public EEventType Type
        {
            get => type;
            set => SetPropertyValue(@"Type", ref type, value);
        }

        [SDKProperty]
        [DXDisplayName(typeof(DeviceInputEventXPO), @"Timex", @"Source")]
        [Indexed(@"TimeUTC;Type", Unique = true)]
        public SourceXPO Source
        {
            get => source;
            set => SetPropertyValue(@"Source", ref source, value);
        }

        [SDKProperty]
        [DXDisplayName(typeof(DeviceInputEventXPO), @"Timex", @"Description")]
        public string Description
        {
            get => description;
            set => SetPropertyValue(@"Description", ref description, value);
        }

        [DXDisplayName(typeof(DeviceInputEventXPO), @"Timex", @"TimeUTC")]
        public DateTime TimeUTC
        {
            get => timeUTC;
            // Unlike the other properties, this setter uses SetPropertyTimeUTC instead of
            // SetPropertyValue.
            set => SetPropertyTimeUTC(ref timeUTC, value);
        }

        /// <summary>
        /// ToString yields the enum member name, for example ControllerPanelStatusEvent_Good, not
        /// its number.
        /// </summary>
        public override string TypeV => Type.ToString();
        public override SourceXPO SourceV => Source;
        public override string DetailV => Description;
        public override DateTime TimeUTCV => TimeUTC;

        /// <summary>
        /// Adds Type to the base key, so events that differ only in type still get distinct keys.
        /// </summary>
        public override string UniqueKey => $"{base.UniqueKey}_{Type}";

        /// <summary>
        /// Turns a time in the given zone into TimeUTC and returns this object so calls can be
        /// chained.
        /// </summary>
        public DeviceInputEventXPO SetTime(TimeZoneXPO timeZone, DateTime timeInTimeZone)
        {
            // The helper writes the field by reference, so it does not go through the TimeUTC
            // setter.
            SetTZAndTimeInTZ(ref timeUTC, timeZone, timeInTimeZone);
            return this;
        }
    }
}
