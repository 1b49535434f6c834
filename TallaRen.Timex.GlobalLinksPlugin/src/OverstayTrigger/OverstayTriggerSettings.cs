namespace TallaRen.Timex.GlobalLinksPlugin.OverstayTrigger
{
    using System;
    using Newtonsoft.Json;

    /// <summary>
    /// JSON shape of an overstay trigger's settings. Id names the rule (checks are throttled and alerts
    /// remembered under it), Filter is the saved filter of employees and areas, and a stay counts from the
    /// first event in the area when HandleByFirstEvent is set, else from the last one.
    /// </summary>
    [JsonObject]
    internal sealed class OverstayTriggerSettings
    {
        public string Id { get; set; }

        public string Filter { get; set; }

        public bool HandleByFirstEvent { get; set; }

        public TimeSpan AreaTimeLimit { get; set; }
    }
}
