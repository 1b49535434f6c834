/*
 * Class-level marker whose SourceName names a source property, "Source" unless given otherwise.
 */
using System;

namespace TallaRen.Timex.Shared.XPO.Events
{
  [AttributeUsage(AttributeTargets.Class)]
  public sealed  class RealtimeDeviceEventAttribute : Attribute
  {
    public readonly string SourceName;

    public RealtimeDeviceEventAttribute(string sourceName= "Source")
    {
      SourceName = sourceName;
    }
  }
}
