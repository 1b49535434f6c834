namespace TallaRen.Timex.SDK.ExternalSystem
{
    /// <summary>
    /// Where the host shows a plugin's control: its default place, the one-door layout, the
    /// settings panel or the adding wizard.
    /// </summary>
    public enum EAppearanceType
    {
        Default = 0,
        OneDoor = 1,
        Settings = 2,
        Wizard = 3,
    }
}
