/*
 * Holds one nullable last-event timestamp as a Json.NET object.
 */
using System;

using Newtonsoft.Json;


namespace TallaRen.Timex.LenelPlugin.ExternalSystem.Settings
{
    [JsonObject]
    public class ServiceSettings
    {
        public DateTime? LastEventTimeUtc { get; set; }
    }
}
