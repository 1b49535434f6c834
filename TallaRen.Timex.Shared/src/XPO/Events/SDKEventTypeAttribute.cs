/*
 * Class attribute that describes one SDK event type: its colour, parsed by
 * ColorTranslator.FromHtml, its description and its friendly names. The internal constructors mean
 * only this assembly can apply it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using TallaRen.Timex.Shared.CommonClasses.Attributes;
using TallaRen.ArmoGet.ArmoLib.ExtensionMethods;

namespace TallaRen.Timex.Shared.XPO.Events
{
  /// <summary>
  /// Inherited = false: a subclass of a marked class does not get its event types.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
  public class SDKEventTypeAttribute : SDKClassAttribute
  {

    public const string Warning = "#FFFFC0";
    public const string Alarm = "#FFC0C0";
    internal const string Green = "#C0FFC0";
    public const string Audit = "#C0F0FF";
    internal const string Common = "#FFFFFFF";

    internal SDKEventTypeAttribute(string eventColorCode, string description)
        :this(eventColorCode,description,description)
    {
    }
    internal SDKEventTypeAttribute(string eventColorCode, string description,string sdkFriendlyName)
    {
      this.Color = ColorTranslator.FromHtml(eventColorCode);
      this.Description = description;
      this.Property = PropertyGenerator.GetAllProperty;
      this.FriendlyName = sdkFriendlyName;
      // Appends "s": "DoorWasOpenedEvent" becomes "DoorWasOpenedEvents".
      this.FriendlyNameInPlural = $"{sdkFriendlyName}s";
    }

    public Color Color { get; private set; }

    public string Description { get; private set; }

    /// <summary>
    /// Null here and an empty query below; SDKMultipleEventTypeAttribute overrides both.
    /// </summary>
    public virtual Dictionary<string, object> CriteriaOperandValues
    {
      get { return null; }
    }

    public virtual string SqlOidSelectionQuery
    {
      get { return string.Empty; }
    }
  }
}
