/*
 * Exposes a registration point as an element whose id and name are fixed at construction, whose
 * status can be set, and whose settings round-trip as JSON through one private properties object.
 */
using TallaRen.Timex.PullZKPlugin.Plugin.Properties;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using Newtonsoft.Json;

namespace TallaRen.Timex.PullZKPlugin.Plugin.Elements
{
    // ReSharper disable once ClassNeverInstantiated.Global
    internal sealed partial class RegistrationPointElement : IElement
    {
        #region Fields

        private readonly PullZKChildrenProperties properties = new PullZKChildrenProperties();

        #endregion

        #region Construction

        public RegistrationPointElement(string id, string name)
        {
            Id = id;
            Name = name;
        }

        #endregion

        #region IElement implementation

        public string Id { get; }
        public string Name { get; }
        public EType Type => EType.RegistrationPoint;
        public EStatus Status { get; set; }

        /// <summary>
        /// PopulateObject merges into the existing object, so properties missing from the input
        /// keep their earlier values.
        /// </summary>
        public void SetSettings(string settings) => JsonConvert.PopulateObject(settings, properties);
        public string GetSettings() => JsonConvert.SerializeObject(properties);
        /// <summary>
        /// This element has no service settings to report.
        /// </summary>
        public string GetServiceSettings() => null;

        #endregion
    }
}
