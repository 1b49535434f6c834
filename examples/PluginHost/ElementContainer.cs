using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;

namespace PluginHost
{
    /// <summary>
    /// The host's record of one element, kept in the data file between runs.
    /// </summary>
    internal sealed class ElementContainer : IElementContainer
    {
        public string Id { get; set; }

        public string ElementId { get; set; }

        public string Name { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public EType Type { get; set; }

        [JsonIgnore]
        public IElement Element { get; set; }

        public string Settings { get; set; }

        public string ServiceSettings { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public ESynchronizationStatus SynchronizationStatus { get; set; }

        public List<ElementContainer> Children { get; set; } = new List<ElementContainer>();

        IEnumerable<IElementContainer> IElementContainer.Children => this.Children;

        /// <summary>
        /// Keeps what the element holds now, as the service does after each job.
        /// </summary>
        public void TakeSettingsFromElement()
        {
            if (this.Element == null)
                return;
            this.Settings = this.Element.GetSettings();
            this.ServiceSettings = this.Element.GetServiceSettings();
        }
    }

    /// <summary>
    /// One system of a plugin: its connection settings and its element tree.
    /// </summary>
    internal sealed class SystemRecord
    {
        public Guid PluginId { get; set; }

        public string ConnectionSettings { get; set; }

        public ElementContainer Root { get; set; }
    }

    /// <summary>
    /// The data file: the systems of all plugins, as JSON, so that a run sees what the runs before
    /// it stored.
    /// </summary>
    internal sealed class DataFile
    {
        public List<SystemRecord> Systems { get; set; } = new List<SystemRecord>();

        public static DataFile Load(string path)
        {
            return File.Exists(path) ? JsonConvert.DeserializeObject<DataFile>(File.ReadAllText(path)) : new DataFile();
        }

        public void Save(string path)
        {
            File.WriteAllText(path, JsonConvert.SerializeObject(this, Formatting.Indented));
        }

        public SystemRecord GetSystem(Guid pluginId)
        {
            var system = this.Systems.FirstOrDefault(item => item.PluginId == pluginId);
            if (system == null)
                this.Systems.Add(system = new SystemRecord { PluginId = pluginId });
            return system;
        }
    }
}
