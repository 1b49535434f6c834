namespace TallaRen.Timex.SDK.ExternalSystem.UI
{
    /// <summary>
    /// The control in which the user sets up a search for devices; its settings string is what
    /// the host passes to the plugin's Search.
    /// </summary>
    public class SearchingControl : SettingsControl
    {
    }
}
