using System.Collections.Generic;
using Newtonsoft.Json;

namespace TallaRen.Timex.SDK.ExternalSystem
{
    /// <summary>
    /// One node of a configuration a plugin builds in its configuration control before the host
    /// turns it into elements. Plugins derive their own node classes and keep them as JSON, so
    /// Parent is not serialized; whoever copies a tree sets it again.
    /// </summary>
    public class ConfigurationContainer
    {
        public string ElementId { get; set; }

        public string Name { get; set; }

        public EType Type { get; set; }

        public string Settings { get; set; }

        [JsonIgnore]
        public ConfigurationContainer Parent { get; set; }

        public List<ConfigurationContainer> Children { get; set; } = new List<ConfigurationContainer>();

        /// <summary>
        /// Takes over the node's own values from another node; its children and parent are left
        /// to the caller.
        /// </summary>
        public void CopyCompositeSettings(ConfigurationContainer source)
        {
            this.ElementId = source.ElementId;
            this.Name = source.Name;
            this.Type = source.Type;
            this.Settings = source.Settings;
        }
    }
}
