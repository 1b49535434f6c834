/*
 * Stores one output activation or deactivation event as a persisted XPO object, and its four SDK
 * event-type attributes map each of those event types to this class. Type, Source and Description
 * are saved through SetPropertyValue and TimeUTC through the base SetPropertyTimeUTC. The ...V
 * overrides hand these values to Event1XPO, whose UniqueKey reads them. SetTime records a time
 * read in a zone: it sets the base TimeZone and TimeSource and derives TimeUTC in one step.
 */
using System;
using System.ComponentModel;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.Shared.CommonClasses.Attributes;
using TallaRen.Timex.Shared.XPO.Source;
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.Events
{
  [SDKMultipleEventType(SDKEventTypeAttribute.Common, EEventType.SpecialOutputActivate, "DeviceOutputEventXPO")]
  [SDKMultipleEventType(SDKEventTypeAttribute.Common, EEventType.ExternalOutputActivate, "DeviceOutputEventXPO")]
  [SDKMultipleEventType(SDKEventTypeAttribute.Common, EEventType.SpecialOutputDeactivate, "DeviceOutputEventXPO")]
  [SDKMultipleEventType(SDKEventTypeAttribute.Common, EEventType.ExternalOutputDeactivate, "DeviceOutputEventXPO")]
  public sealed class DeviceOutputEventXPO : Event1XPO
  {
    #region private

    private string description;
    private SourceXPO source;
    private DateTime timeUTC;
    private EEventType type;

    #endregion

    #region construct

    public DeviceOutputEventXPO(Session session)
      : base(session)
    {
    }

    #endregion

    #region properties

    [SDKProperty]
    [DXDisplayName(typeof(DeviceOutputEventXPO), "Timex", "Type")]
    public EEventType Type
    {
      get => this.type;
      set => this.SetPropertyValue<EEventType>("Type", ref this.type, value);
    }

    [SDKProperty]
    [DXDisplayName(typeof(DeviceOutputEventXPO), "Timex", "Source")]
    [Indexed("TimeUTC;Type", Unique = true)]
    public SourceXPO Source
    {
      get => this.source;
      set => this.SetPropertyValue<SourceXPO>("Source", ref this.source, value);
    }

    [SDKProperty]
    [DXDisplayName(typeof(DeviceOutputEventXPO), "Timex", "Description")]
    public string Description
    {
      get => this.description;
      set => this.SetPropertyValue<string>("Description", ref this.description, value);
    }

    [DXDisplayName(typeof(DeviceOutputEventXPO), "Timex", "TimeUTC")]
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
    /// EmployerV is not overridden, so its segment stays empty, e.g.
    /// "DeviceOutputEventXPO_5__&lt;ticks&gt;_SpecialOutputActivate"; the boxed enum prints its
    /// name.
    /// </summary>
    public override string UniqueKey => $"{base.UniqueKey}_{(object) this.Type}";

    #endregion

    public DeviceOutputEventXPO SetTime(TimeZoneXPO timeZone, DateTime timeInTimeZone)
    {
      this.SetTZAndTimeInTZ(ref this.timeUTC, timeZone, timeInTimeZone);
      return this;
    }
  }
}
