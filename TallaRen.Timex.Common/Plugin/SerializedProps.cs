/*
 * Holds a plugin's settings object and turns it to and from JSON with Newtonsoft.Json: SetSettings
 * replaces Properties with the object read from the text, and GetSettings writes the current
 * Properties out.
 */
using Newtonsoft.Json;

namespace TallaRen.Timex.Common.Plugin
{
    /// <summary>
    /// A plugin's settings object and its JSON text.
    /// </summary>
    public sealed class SerializedProps<T>
    {
        public SerializedProps(T properties)
        {
            this.Properties = properties;
        }

        public T Properties { get; private set; }

        public void SetSettings(string settings)
        {
            this.Properties = JsonConvert.DeserializeObject<T>(settings);
        }

        public string GetSettings()
        {
            return JsonConvert.SerializeObject(this.Properties);
        }
    }
}
