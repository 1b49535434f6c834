namespace TallaRen.Timex.Shared.XPO.Events.AccessControlEvents
{
    /// <summary>
    /// The means a person identified with at an access point.
    /// </summary>
    public enum AuthType
    {
        TimexPass,
        TimexFingerprint
    }
}
