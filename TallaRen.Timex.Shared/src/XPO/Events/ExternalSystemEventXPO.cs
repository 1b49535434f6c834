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
  // These attributes give no class name and so use the default table name, which matches this
  // class.
  [Notification(typeof(MultipleNotificationProvider))]
  [SDKMultipleEventType("#FFC0C0", EEventType.ExternalSystemPanic)]
  [SDKMultipleEventType("#FFFFFFF", EEventType.ExternalSystemPanicRestored)]
  [SDKMultipleEventType("#FFFFFFF", EEventType.ExternalSystemObjectAdded)]
  [SDKMultipleEventType("#FFFFFFF", EEventType.ExternalSystemObjectChanged)]
  [SDKMultipleEventType("#FFFFFFF", EEventType.ExternalSystemObjectRemoved)]
  [SDKMultipleEventType("#FFC0C0", EEventType.ExternalSystemTamper)]
  [SDKMultipleEventType("#FFFFFFF", EEventType.ExternalSystemTamperRestored)]
  [SDKMultipleEventType("#FFFFFFF", EEventType.ExternalSystemArmed)]
  [SDKMultipleEventType("#FFFFFFF", EEventType.ExternalSystemDisarmed)]
  [SDKMultipleEventType("#FFC0C0", EEventType.ExternalSystemIntrusion)]
  [SDKMultipleEventType("#FFFFFFF", EEventType.ExternalSystemIntrusionRestored)]
  [SDKMultipleEventType("#FFC0C0", EEventType.ExternalSystemFire)]
  [SDKMultipleEventType("#FFFFFFF", EEventType.ExternalSystemFireRestored)]
  [SDKMultipleEventType("#FFFFFFF", EEventType.ExternalSystemStateChanged)]
  [SDKMultipleEventType("#FFFFFFF", EEventType.ExternalSystemEvent)]
  [SDKMultipleEventType("#FFC0C0", EEventType.ExternalSystemAlarm)]
  [SDKMultipleEventType("#FFFFFFF", EEventType.ExternalSystemAlarmRestored)]
  [SDKMultipleEventType("#FFFFC0", EEventType.ExternalSystemTrouble)]
  [SDKMultipleEventType("#FFFFFFF", EEventType.ExternalSystemTroubleRestored)]
  [SDKMultipleEventType("#FFFFC0", EEventType.ExternalSystemPowerFailure)]
  [SDKMultipleEventType("#FFFFFFF", EEventType.ExternalSystemPowerRestored)]
  [SDKMultipleEventType("#FFFFC0", EEventType.ExternalSystemLowBattery)]
  [SDKMultipleEventType("#FFFFFFF", EEventType.ExternalSystemLowBatteryRestored)]
  [SDKMultipleEventType("#FFC0C0", EEventType.ExternalSystemDisconnected)]
  [SDKMultipleEventType("#C0FFC0", EEventType.ExternalSystemConnected)]
  [SDKMultipleEventType("#FFFFFFF", EEventType.ExternalSystemInputActivated)]
  [SDKMultipleEventType("#FFFFFFF", EEventType.ExternalSystemInputDeactivated)]
  [SDKMultipleEventType("#FFFFC0", EEventType.ExternalSystemFault)]
  [SDKMultipleEventType("#FFFFC0", EEventType.ExternalSystemMaintenance)]
  [SDKMultipleEventType("#FFC0C0", EEventType.ExternalSystemDuress)]
  [SDKMultipleEventType("#FFC0C0", EEventType.ExternalSystemSabotage)]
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
        // Returns early when the reference is unchanged, so no change notification is raised.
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

    public override SourceXPO SourceV => this.Source;

    public override string TypeV => this.Type.ToString();

    // A null Source gives an empty segment, so the key keeps the same number of
    // underscore-separated parts.
    public override string UniqueKey => $"{base.UniqueKey}_{((Source == null) ? string.Empty : Source.ID)}_{Type}_{ID}";

      // Same conversion as SetTime in the other events, under a different name; callers must use
      // this name here.
      public ExternalSystemEventXPO SetTZAndTimeInTZ(TimeZoneXPO tz, DateTime timeInTZ)
    {
      this.SetTZAndTimeInTZ(ref this.timeUTC, tz, timeInTZ);
      return this;
    }
  }
}
