/*
 * Maps one EEventType to an XPO class. It exposes a criteria pair that filters on the Type
 * property and a SQL query that selects the matching OIDs from that class's table. Several
 * instances on one class let that class cover several event types.
 */
using System;
using System.Collections.Generic;
using TallaRen.ArmoGet.ArmoLib.ExtensionMethods;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.Items.Triggers;
using TallaRen.Timex.Shared.CommonClasses.Attributes;

namespace TallaRen.Timex.Shared.XPO.Events
{
  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
  public sealed class SDKMultipleEventTypeAttribute : SDKEventTypeAttribute
  {
    #region constants

    internal const string PropertyTypeName = "Type";

    #endregion

    #region fields

    private readonly string xpoClassName;

    #endregion

    #region construct

    /// <summary>
    /// Example: EEventType.DoorWasOpened gives Description "DoorWasOpened", FriendlyName
    /// "DoorWasOpenedEvent" and plural "DoorWasOpenedEvents".
    /// </summary>
    internal SDKMultipleEventTypeAttribute(string eventColorCode, EEventType eventType, string xpoClassName = "ExternalSystemEventXPO")
      : base(eventColorCode, eventType.ToString(), $"{eventType}Event")
    {
      this.EventType = eventType;
      this.xpoClassName = xpoClassName;
    }

    #endregion

    internal EEventType EventType { get; set; }

    public override Dictionary<string, object> CriteriaOperandValues => new Dictionary<string, object> { { PropertyTypeName, this.EventType } };

        /// <summary>
        /// The enum is written as its integer, e.g. "select OID from DoorEventXPO where
        /// Type=&lt;numeric value&gt;".
        /// </summary>
        public override string SqlOidSelectionQuery => $"select OID from {xpoClassName} where {PropertyTypeName}={(int) this.EventType}";
  }
}
