using System;

namespace TallaRen.Timex.SDK.ExternalSystem.Attributes
{
    /// <summary>
    /// How many time zones a plugin's system holds, per access level and in all, so that the host
    /// refuses access levels the devices cannot take.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class AccessLevelsLimitsAttribute : Attribute
    {
        public int TimeZonesCountPerAccessLevel { get; set; }

        public int TimeZonesCountPerSystem { get; set; }
    }
}
