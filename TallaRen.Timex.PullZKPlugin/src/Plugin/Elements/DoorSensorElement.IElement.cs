/*
 * Represents a door sensor child of a panel that only stores settings: SetSettings merges JSON
 * into a PullZKChildrenProperties object and GetSettings serializes it back. It issues no device
 * commands and has no service settings, so GetServiceSettings returns null.
 */
using System;
using Newtonsoft.Json;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;

namespace TallaRen.Timex.PullZKPlugin.Plugin.Elements
{
    internal sealed partial class DoorSensorElement : IElement
    {
        private readonly PullZKPlugin.Plugin.Properties.PullZKChildrenProperties properties = new PullZKPlugin.Plugin.Properties.PullZKChildrenProperties();

        public DoorSensorElement(string id, string name)
        {
            this.Id = id;
            this.Name = name;
        }

        public string Id
        {
            get;
        }

        public string Name
        {
            get;
        }

        public EType Type
        {
            get
            {
                return EType.DoorSensor;
            }
        }

        public EStatus Status { get; set; }

        public void SetSettings(string settings)
        {
            // Merges rather than replaces, so properties missing from the JSON keep their previous
            // values.
            JsonConvert.PopulateObject(settings, this.properties);
        }

        public string GetSettings()
        {
            return JsonConvert.SerializeObject(this.properties);
        }

        public string GetServiceSettings()
        {
            return null;
        }
    }
}
