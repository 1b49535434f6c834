/*
 * Settings for the video operation, serialized with Json.NET: a set of workstation ids and the
 * camera properties. The constructor creates both empty, so neither is null after construction.
 */
using System.Collections.Generic;
using TallaRen.Timex.Common.Plugin;
using Newtonsoft.Json;

namespace TallaRen.Timex.GlobalLinksPlugin.ExternalSystemOperations.PlayOnlineVideoOperation
{
    [JsonObject]
    internal sealed class PlayVideoOperationSettings
    {
        public PlayVideoOperationSettings()
        {
            Workstations = new HashSet<int>();
            Cameras = new PluginOperationProperties();
        }

        public HashSet<int> Workstations { get; set; }
        public PluginOperationProperties Cameras { get; private set; }
    }
}
