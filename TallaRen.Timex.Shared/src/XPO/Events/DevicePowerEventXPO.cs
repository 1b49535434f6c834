/*
 * Stores one device power event: DevicePowerDown is tagged with the Alarm colour and the three
 * recovery or connection types with Green. The class also carries the multiple-notification
 * provider. Its fields, ...V overrides and key follow the same pattern as the other Event1XPO
 * subclasses. SetTime fills the zone, the zone-local time and the derived UTC time together, so
 * TimeSource and TimeUTC describe the same instant.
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
  [SDKMultipleEventType(SDKEventTypeAttribute.Alarm, EEventType.DevicePowerDown, "DevicePowerEventXPO")]
  [SDKMultipleEventType(SDKEventTypeAttribute.Green, EEventType.DevicePowerUp, "DevicePowerEventXPO")]
  [SDKMultipleEventType(SDKEventTypeAttribute.Green, EEventType.DevicePowerBackInNormal, "DevicePowerEventXPO")]
  [SDKMultipleEventType(SDKEventTypeAttribute.Green, EEventType.DevicePowerConnectionEstablished, "DevicePowerEventXPO")]
  public sealed class DevicePowerEventXPO : Event1XPO
  {
    #region private

    private string description;
    private SourceXPO source;
    private DateTime timeUTC;
    private TallaRen.Timex.SDK.ExternalSystem.EEventType type;

    #endregion

    #region construct

    public DevicePowerEventXPO(Session session)
      : base(session)
    {
    }

    #endregion


    [SDKProperty]
    [DXDisplayName(typeof(DevicePowerEventXPO), "Timex", "Type")]
    public EEventType Type
    {
      get => this.type;
      set => this.SetPropertyValue<EEventType>("Type", ref this.type, value);
    }

    [SDKProperty]
    [DXDisplayName(typeof(DevicePowerEventXPO), "Timex", "Source")]
    [Indexed("TimeUTC;Type", Unique = true)]
    public SourceXPO Source
    {
      get => this.source;
      set => this.SetPropertyValue<SourceXPO>("Source", ref this.source, value);
    }

    [SDKProperty]
    [DXDisplayName(typeof(DevicePowerEventXPO), "Timex", "Description")]
    public string Description
    {
      get => this.description;
      set => this.SetPropertyValue<string>("Description", ref this.description, value);
    }

    [DXDisplayName(typeof(DevicePowerEventXPO), "Timex", "TimeUTC")]
    public DateTime TimeUTC
    {
      get => this.timeUTC;
      set => this.SetPropertyTimeUTC(ref this.timeUTC, value);
    }

    public override string TypeV => this.Type.ToString();

    public override SourceXPO SourceV => this.Source;

    public override string DetailV => this.Description;

        public override DateTime TimeUTCV => this.TimeUTC;

    /// <summary>
    /// Appends the type name to the base key, so power-down and power-up at the same tick from the
    /// same source still get different keys.
    /// </summary>
    public override string UniqueKey => $"{base.UniqueKey}_{(object) this.Type}";

    /// <summary>
    /// Example: 10:00 read in a zone at UTC+2 stores TimeSource 10:00 and TimeUTC 08:00; with a
    /// null zone, the computer's local zone is used; returns this for chaining.
    /// </summary>
    public DevicePowerEventXPO SetTime(TimeZoneXPO timeZone, DateTime timeInTimeZone)
    {
      this.SetTZAndTimeInTZ(ref this.timeUTC, timeZone, timeInTimeZone);
      return this;
    }
  }
}
