namespace TallaRen.Timex.SDK.ExternalSystem.Interfaces
{
    /// <summary>
    /// A plugin's object for one element of its system. The host stores the settings strings and
    /// hands them back; the plugin alone knows their format.
    /// </summary>
    public interface IElement
    {
        string Id { get; }

        string Name { get; }

        EType Type { get; }

        EStatus Status { get; set; }

        void SetSettings(string settings);

        string GetSettings();

        /// <summary>
        /// State the plugin keeps for itself between runs (for example the last event read); the
        /// host gives it back in IElementContainer.ServiceSettings.
        /// </summary>
        string GetServiceSettings();
    }
}
