using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.ExternalSystems
{
    /// <summary>
    /// The service's own settings record of an external system object.
    /// </summary>
    public sealed class ExternalSystemObjectServiceSettings : XPObject
    {
        public ExternalSystemObjectServiceSettings(Session session) : base(session) { }

        private string settings;

        /// <summary>
        /// The plugin's own state of the element (IElement.GetServiceSettings), handed back to it as the
        /// container's ServiceSettings.
        /// </summary>
        [Size(SizeAttribute.Unlimited)]
        public string Settings
        {
            get => settings;
            set => SetPropertyValue(@"Settings", ref settings, value);
        }
    }
}
