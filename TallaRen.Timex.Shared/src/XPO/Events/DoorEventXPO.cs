/*
 * Stores door events from door sensors, locks and schedules. All eight mapped types use the Common
 * colour, and notifications go through the multiple-notification provider. Stored values pass
 * through SetPropertyValue, except TimeUTC, which the base normalises to UTC kind. The ...V
 * overrides feed the base UniqueKey. SetTime is the call that keeps the zone, the zone-local
 * reading and the UTC time consistent.
 */
using System;
using System.ComponentModel;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.Shared.CommonClasses.Attributes;
using TallaRen.Timex.Shared.CommonClasses.Attributes.Notification;
using TallaRen.Timex.Shared.XPO.Source;
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.Events
{
  [Notification(typeof(MultipleNotificationProvider))]
  [SDKMultipleEventType(SDKEventTypeAttribute.Common, EEventType.DoorWasOpened, "DoorEventXPO")]
  [SDKMultipleEventType(SDKEventTypeAttribute.Common, EEventType.DWMDoorDigitalEventOpened, "DoorEventXPO")]
  [SDKMultipleEventType(SDKEventTypeAttribute.Common, EEventType.DWMDoorEventOpenedByTimer, "DoorEventXPO")]
  [SDKMultipleEventType(SDKEventTypeAttribute.Common, EEventType.DWMDoorEventLeftOpen, "DoorEventXPO")]
  [SDKMultipleEventType(SDKEventTypeAttribute.Common, EEventType.DWMDoorEventBackToNormal, "DoorEventXPO")]
  [SDKMultipleEventType(SDKEventTypeAttribute.Common, EEventType.DoorLeftOpen, "DoorEventXPO")]
  [SDKMultipleEventType(SDKEventTypeAttribute.Common, EEventType.DoorLockUnlockedAndScheduleIsOver, "DoorEventXPO")]
  [SDKMultipleEventType(SDKEventTypeAttribute.Common, EEventType.DoorLockLockedAndScheduleIsOver, "DoorEventXPO")]
  public sealed class DoorEventXPO : Event1XPO
  {
    #region private

    private string description;
    private SourceXPO source;
    private DateTime timeUTC;
    private EEventType type;

    #endregion

    #region construct

    public DoorEventXPO(Session session)
      : base(session)
    {
    }

    #endregion

    #region properties

    [SDKProperty]
    [DXDisplayName(typeof(DoorEventXPO), "Timex", "Type")]
    public EEventType Type
    {
      get => this.type;
      set => this.SetPropertyValue<EEventType>("Type", ref this.type, value);
    }

    [SDKProperty]
    [DXDisplayName(typeof(DoorEventXPO), "Timex", "Source")]
    [Indexed("TimeUTC;Type", Unique = true)]
    public SourceXPO Source
    {
      get => this.source;
      set => this.SetPropertyValue<SourceXPO>("Source", ref this.source, value);
    }

    [SDKProperty]
    [DXDisplayName(typeof(DoorEventXPO), "Timex", "Description")]
    public string Description
    {
      get => this.description;
      set => this.SetPropertyValue<string>("Description", ref this.description, value);
    }

    [DXDisplayName(typeof(DoorEventXPO), "Timex", "TimeUTC")]
    public DateTime TimeUTC
    {
      get => this.timeUTC;
      // A Local value is converted to UTC; an Unspecified or Utc value keeps its clock digits and
      // is only marked Utc, so a zone-local reading belongs in SetTime instead.
      set => this.SetPropertyTimeUTC(ref this.timeUTC, value);
    }

    public override string TypeV => this.Type.ToString();

    public override SourceXPO SourceV => this.Source;

    public override string DetailV => this.Description;

    public override DateTime TimeUTCV => this.TimeUTC;

    /// <summary>
    /// Base key of class name, source Oid, empty employer segment and ticks, plus the type name,
    /// e.g. "DoorEventXPO_3__&lt;ticks&gt;_DoorLeftOpen".
    /// </summary>
    public override string UniqueKey => $"{base.UniqueKey}_{(object) this.Type}";

    #endregion

    /// <summary>
    /// Sets TimeZone and TimeSource, then converts TimeSource to UTC with the zone's TimeZoneInfo
    /// (local zone when null) and stores it as TimeUTC; returns this.
    /// </summary>
    public DoorEventXPO SetTime(TimeZoneXPO timeZone, DateTime timeInTimeZone)
    {
      this.SetTZAndTimeInTZ(ref this.timeUTC, timeZone, timeInTimeZone);
      return this;
    }
  }
}
