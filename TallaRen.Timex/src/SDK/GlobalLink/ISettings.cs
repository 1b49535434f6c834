namespace TallaRen.Timex.SDK.GlobalLink
{
    /// <summary>
    /// A rule part that takes the settings string saved for it by its UI plugin.
    /// </summary>
    public interface ISettings
    {
        void SetSettings(string settings);
    }
}
