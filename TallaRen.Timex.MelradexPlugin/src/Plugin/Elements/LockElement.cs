/*
 * Represents a lock element whose only state besides id and name is a NumberProperties instance,
 * filled from JSON by SetSettings and serialized back by GetSettings.
 */
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using TallaRen.Timex.MelradexPlugin.Plugin.Properties;
using Newtonsoft.Json;

namespace TallaRen.Timex.MelradexPlugin.Plugin.Elements
{
    internal sealed class LockElement : IElement
    {
        private readonly NumberProperties properties = new NumberProperties();

        public LockElement(
            string id,
            string name)
        {
            this.Id = id;
            this.Name = name;
        }

        public string Id { get; }

        public string Name { get; }

        public EType Type => EType.Lock;

        public EStatus Status { get; set; }

        public void SetSettings(
            string settings)
        {
            // PopulateObject merges into the existing instance, so keys missing from the JSON keep
            // their previous values.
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
