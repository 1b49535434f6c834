/*
 * Stores one guard-tour event: a tour start or end, an alarm, or a checkpoint result, with its
 * source, guard, type, description and UTC time. It implements the Event1XPO members ending in V,
 * so shared event code reads type, source, guard, detail and time without knowing this class.
 * DetailV builds the displayed text from the type. SetTZAndTimeInTZ records a zone-local time
 * together with its UTC value.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using TallaRen.ArmoGet.ArmoLib.LinqEx;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.CommonClasses.Attributes;
using TallaRen.Timex.Shared.CommonClasses.Attributes.Notification;
using TallaRen.Timex.Shared.XPO.GuardTour;
using TallaRen.Timex.Shared.XPO.Source;
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.Events
{
  /// <summary>
  /// The five tour-level types use the Common colour and the five checkpoint types share one
  /// literal colour; the last argument of each attribute must stay equal to the class name.
  /// </summary>
  [Notification(typeof(MultipleNotificationProvider))]
  [SDKMultipleEventType(SDKEventTypeAttribute.Common, EEventType.GT_Started, "GuardTourEventXPO")]
  [SDKMultipleEventType(SDKEventTypeAttribute.Common, EEventType.GT_EndedOK, "GuardTourEventXPO")]
  [SDKMultipleEventType(SDKEventTypeAttribute.Common, EEventType.GT_EndedEarly, "GuardTourEventXPO")]
  [SDKMultipleEventType(SDKEventTypeAttribute.Common, EEventType.GT_EndedLate, "GuardTourEventXPO")]
  [SDKMultipleEventType(SDKEventTypeAttribute.Common, EEventType.GT_AlarmOccurred, "GuardTourEventXPO")]
  [SDKMultipleEventType("#FFFFC0", EEventType.GT_CheckPointOK, "GuardTourEventXPO")]
  [SDKMultipleEventType("#FFFFC0", EEventType.GT_CheckPointSkipped, "GuardTourEventXPO")]
  [SDKMultipleEventType("#FFFFC0", EEventType.GT_CheckPointBung, "GuardTourEventXPO")]
  [SDKMultipleEventType("#FFFFC0", EEventType.GT_CheckPointOutOfScheduleWindow, "GuardTourEventXPO")]
  [SDKMultipleEventType("#FFFFC0", EEventType.GT_UnknownCheckPoint, "GuardTourEventXPO")]
  public sealed class GuardTourEventXPO : Event1XPO
  {
    #region private

    private string description;
    private EmployerXPO guard;
    private SourceXPO source;
    private DateTime timeUTC;
    private EEventType type;

    #endregion

    #region construct

    public GuardTourEventXPO(Session session)
      : base(session)
    {
    }

    #endregion

    #region properties

    [SDKProperty]
    [DXDisplayName(typeof(GuardTourEventXPO), "Timex", "Type")]
    public EEventType Type
    {
      get => this.type;
      set => this.SetPropertyValue<EEventType>("Type", ref this.type, value);
    }

    /// <summary>
    /// The unique index covers Source, TimeUTC, Guard and Type, so the database rejects a second
    /// row with all four equal.
    /// </summary>
    [SDKProperty]
    [DXDisplayName(typeof(GuardTourEventXPO), "Timex", "Source")]
    [Indexed("TimeUTC;Guard;Type", Unique = true)]
    public SourceXPO Source
    {
      get => this.source;
      set => this.SetPropertyValue<SourceXPO>("Source", ref this.source, value);
    }

    [SDKProperty]
    [DXDisplayName(typeof(GuardTourEventXPO), "Timex", "Guard")]
    public EmployerXPO Guard
    {
      get => this.guard;
      set => this.SetPropertyValue<EmployerXPO>("Guard", ref this.guard, value);
    }

    [SDKProperty]
    [DXDisplayName(typeof(GuardTourEventXPO), "Timex", "Description")]
    public string Description
    {
      get => this.description;
      set => this.SetPropertyValue<string>("Description", ref this.description, value);
    }

    [DXDisplayName(typeof(GuardTourEventXPO), "Timex", "TimeUTC")]
    public DateTime TimeUTC
    {
      get => this.timeUTC;
      // A Local value is converted to UTC. An Unspecified value is kept as is and only marked UTC,
      // so zone-local times go through SetTZAndTimeInTZ instead.
      set => this.SetPropertyTimeUTC(ref this.timeUTC, value);
    }

    public override string TypeV => this.Type.ToString();

    public override SourceXPO SourceV => this.Source;

    /// <summary>
    /// This value reaches the base UniqueKey as EmployerV?.Oid; a null Guard leaves that part of
    /// the key empty.
    /// </summary>
    public override EmployerXPO EmployerV => Guard;

    public override string DetailV
    {
      get
      {
        // Switches on the backing field, which holds the same value as Type.
        switch (this.type)
        {
          // These nine types show the Number resource label, a colon and the guard's card number
          // in invariant culture, so card 4711 shows as 4711 with no group separator.
          case EEventType.GT_EndedOK:
          case EEventType.GT_EndedEarly:
          case EEventType.GT_EndedLate:
          case EEventType.GT_AlarmOccurred:
          case EEventType.GT_CheckPointOK:
          case EEventType.GT_CheckPointSkipped:
          case EEventType.GT_CheckPointBung:
          case EEventType.GT_CheckPointOutOfScheduleWindow:
          case EEventType.GT_UnknownCheckPoint:
            // Shows the guard's card number. A card number of 0 gives an empty number rather than
            // the description; the description is used only when Guard is null.
            return $"{ResManager.Number}: {Guard.IfNotNull(item=>item.CardNumber==0? string.Empty : item.CardNumber.ToString(CultureInfo.InvariantCulture))??Description}";
          case EEventType.GT_Started:
            // The label depends on whether the source is a checkpoint or a guard-tour device.
            return
              $"{(Source is SourceCheckPointXPO ? ResManager.PunktDostupa : ResManager.GuardTourDevice)}: {this.Description}";
          // Any type outside the ten registered ones shows the plain Description.
          default:
            return Description;
        }
      }
    }

      public override DateTime TimeUTCV => this.TimeUTC;

    /// <summary>
    /// Guard is not part of this key, unlike the unique index, so two guards' events can share a
    /// key.
    /// </summary>
    public override string UniqueKey => $"{base.UniqueKey}_{Type}";

    #endregion

    /// <summary>
    /// Converts a zone-local time to UTC, stores it, and returns this for chaining.
    /// </summary>
    public GuardTourEventXPO SetTZAndTimeInTZ(TimeZoneXPO tz, DateTime timeInTZ)
    {
      // The ref argument makes this call resolve to the protected base overload. With tz null, the
      // computer's local zone is used. For example, tz at UTC+3 and 12:00 stores TimeSource 12:00
      // and TimeUTC 09:00.
      this.SetTZAndTimeInTZ(ref this.timeUTC, tz, timeInTZ);
      return this;
    }
  }
}
