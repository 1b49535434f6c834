/*
 * Stores events reported by external systems against one ExternalSystemObjectXPO, with a string ID
 * that the external system assigns. Thirty-two SDK event-type attributes map event types to this
 * class, each with a colour category. Type, Description and ID are saved through SetPropertyValue,
 * and TimeUTC through the base UTC normaliser. Source skips the store when the value is unchanged.
 * Uniqueness rests on Source, TimeUTC, ID and Type, both in the database index and in UniqueKey.
 * The two-argument SetTZAndTimeInTZ records a zone-local reading and derives TimeUTC, returning
 * this for chaining.
 */
using System;
using System.ComponentModel;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.Shared.CommonClasses.Attributes;
using TallaRen.Timex.Shared.CommonClasses.Attributes.Notification;
using TallaRen.Timex.Shared.XPO.ExternalSystems;
using TallaRen.Timex.Shared.XPO.Source;
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.Events
{
  // These attributes pass no class name, so each defaults to "ExternalSystemEventXPO" in its SQL
  // query. Panic, tamper, intrusion, fire, alarm, disconnect, duress and sabotage use Alarm;
  // trouble, power failure, low battery, fault and maintenance use Warning; Connected uses Green;
  // the rest, including every restore, use Common.
  [Notification(typeof(MultipleNotificationProvider))]
  [SDKMultipleEventType(SDKEventTypeAttribute.Alarm, EEventType.ExternalSystemPanic)]
  [SDKMultipleEventType(SDKEventTypeAttribute.Common, EEventType.ExternalSystemPanicRestored)]
  [SDKMultipleEventType(SDKEventTypeAttribute.Common, EEventType.ExternalSystemObjectAdded)]
  [SDKMultipleEventType(SDKEventTypeAttribute.Common, EEventType.ExternalSystemObjectChanged)]
  [SDKMultipleEventType(SDKEventTypeAttribute.Common, EEventType.ExternalSystemObjectRemoved)]
  [SDKMultipleEventType(SDKEventTypeAttribute.Alarm, EEventType.ExternalSystemTamper)]
  [SDKMultipleEventType(SDKEventTypeAttribute.Common, EEventType.ExternalSystemTamperRestored)]
  [SDKMultipleEventType(SDKEventTypeAttribute.Common, EEventType.ExternalSystemArmed)]
  [SDKMultipleEventType(SDKEventTypeAttribute.Common, EEventType.ExternalSystemDisarmed)]
  [SDKMultipleEventType(SDKEventTypeAttribute.Alarm, EEventType.ExternalSystemIntrusion)]
  [SDKMultipleEventType(SDKEventTypeAttribute.Common, EEventType.ExternalSystemIntrusionRestored)]
  [SDKMultipleEventType(SDKEventTypeAttribute.Alarm, EEventType.ExternalSystemFire)]
  [SDKMultipleEventType(SDKEventTypeAttribute.Common, EEventType.ExternalSystemFireRestored)]
  [SDKMultipleEventType(SDKEventTypeAttribute.Common, EEventType.ExternalSystemStateChanged)]
  [SDKMultipleEventType(SDKEventTypeAttribute.Common, EEventType.ExternalSystemEvent)]
  [SDKMultipleEventType(SDKEventTypeAttribute.Alarm, EEventType.ExternalSystemAlarm)]
  [SDKMultipleEventType(SDKEventTypeAttribute.Common, EEventType.ExternalSystemAlarmRestored)]
  [SDKMultipleEventType(SDKEventTypeAttribute.Warning, EEventType.ExternalSystemTrouble)]
  [SDKMultipleEventType(SDKEventTypeAttribute.Common, EEventType.ExternalSystemTroubleRestored)]
  [SDKMultipleEventType(SDKEventTypeAttribute.Warning, EEventType.ExternalSystemPowerFailure)]
  [SDKMultipleEventType(SDKEventTypeAttribute.Common, EEventType.ExternalSystemPowerRestored)]
  [SDKMultipleEventType(SDKEventTypeAttribute.Warning, EEventType.ExternalSystemLowBattery)]
  [SDKMultipleEventType(SDKEventTypeAttribute.Common, EEventType.ExternalSystemLowBatteryRestored)]
  [SDKMultipleEventType(SDKEventTypeAttribute.Alarm, EEventType.ExternalSystemDisconnected)]
  [SDKMultipleEventType(SDKEventTypeAttribute.Green, EEventType.ExternalSystemConnected)]
  [SDKMultipleEventType(SDKEventTypeAttribute.Common, EEventType.ExternalSystemInputActivated)]
  [SDKMultipleEventType(SDKEventTypeAttribute.Common, EEventType.ExternalSystemInputDeactivated)]
  [SDKMultipleEventType(SDKEventTypeAttribute.Warning, EEventType.ExternalSystemFault)]
  [SDKMultipleEventType(SDKEventTypeAttribute.Warning, EEventType.ExternalSystemMaintenance)]
  [SDKMultipleEventType(SDKEventTypeAttribute.Alarm, EEventType.ExternalSystemDuress)]
  [SDKMultipleEventType(SDKEventTypeAttribute.Alarm, EEventType.ExternalSystemSabotage)]
  public sealed class ExternalSystemEventXPO : Event1XPO
  {
    #region private

    private string description;
    private string id;
    private ExternalSystemObjectXPO source;
    private DateTime timeUTC;
    private TallaRen.Timex.SDK.ExternalSystem.EEventType type;

    #endregion

    #region construct

    public ExternalSystemEventXPO(Session session)
      : base(session)
    {
    }

    #endregion

    [SDKProperty]
    [DXDisplayName(typeof(ExternalSystemEventXPO), "Timex", "Source")]
    [Indexed("TimeUTC;ID;Type", Unique = true)]
    public ExternalSystemObjectXPO Source
    {
      get => this.source;
      set
      {
        // Returns without calling SetPropertyValue when the new value equals the current one by
        // ==.
        if (this.Source == value)
          return;
        this.SetPropertyValue<ExternalSystemObjectXPO>("Source", ref this.source, value);
      }
    }

    [DXDisplayName(typeof(ExternalSystemEventXPO), "Timex", "TimeUTC")]
    public DateTime TimeUTC
    {
      get => this.timeUTC;
      set => this.SetPropertyTimeUTC(ref this.timeUTC, value);
    }

    [SDKProperty]
    [DXDisplayName(typeof(ExternalSystemEventXPO), "Timex", "Description")]
    public string Description
    {
      get => this.description;
      set => this.SetPropertyValue<string>("Description", ref this.description, value);
    }

    [SDKProperty]
    [DXDisplayName(typeof(ExternalSystemEventXPO), "Timex", "ID")]
    public string ID
    {
      get => this.id;
      set => this.SetPropertyValue<string>("ID", ref this.id, value);
    }

    [SDKProperty]
    [DXDisplayName(typeof(ExternalSystemEventXPO), "Timex", "Type")]
    public TallaRen.Timex.SDK.ExternalSystem.EEventType Type
    {
      get => this.type;
      set => this.SetPropertyValue<TallaRen.Timex.SDK.ExternalSystem.EEventType>("Type", ref this.type, value);
    }

    public override DateTime TimeUTCV => this.TimeUTC;

    public override string DetailV => this.Description;

    // The returned Source is passed out as a SourceXPO, so the base key reads its Oid.
    public override SourceXPO SourceV => this.Source;

    public override string TypeV => this.Type.ToString();

    // Adds the source's ID (empty when there is no source), the type name and the event ID, e.g.
    // "ExternalSystemEventXPO_7__<ticks>_Z3_ExternalSystemFire_42" for Source.ID "Z3" and ID "42".
    public override string UniqueKey => $"{base.UniqueKey}_{((Source == null) ? string.Empty : Source.ID)}_{Type}_{ID}";

      // Public two-argument form of the base method: it sets TimeZone and TimeSource and converts
      // to TimeUTC, using the local zone when tz is null.
      public ExternalSystemEventXPO SetTZAndTimeInTZ(TimeZoneXPO tz, DateTime timeInTZ)
    {
      this.SetTZAndTimeInTZ(ref this.timeUTC, tz, timeInTZ);
      return this;
    }
  }
}
