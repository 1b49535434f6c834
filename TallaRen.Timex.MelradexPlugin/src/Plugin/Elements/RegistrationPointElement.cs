/*
 * Holds the settings of a registration point in RegistrationPointProperties, which is filled from
 * JSON. It issues no device commands and only stores, merges and returns its configuration.
 */
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using TallaRen.Timex.MelradexPlugin.Plugin.Properties;
using Newtonsoft.Json;

namespace TallaRen.Timex.MelradexPlugin.Plugin.Elements
{
    internal sealed class RegistrationPointElement : IElement
    {
        private readonly RegistrationPointProperties properties = new RegistrationPointProperties();

        public RegistrationPointElement(string id, string name)
        {
            Id   = id;
            Name = name;
        }

        public string Id { get; }
        public string Name { get; }

        public EType Type
        {
            get { return EType.RegistrationPoint; }
        }

        public EStatus Status { get; set; }

        public void SetSettings(string settings)
        {
            // The JSON is merged into the same instance, so keys absent from it keep their earlier
            // values. GetSettings then serializes the merged result.
            JsonConvert.PopulateObject(settings, properties);
        }

        public string GetSettings()
        {
            return JsonConvert.SerializeObject(properties);
        }

        public string GetServiceSettings()
        {
            return null;
        }
    }
}
