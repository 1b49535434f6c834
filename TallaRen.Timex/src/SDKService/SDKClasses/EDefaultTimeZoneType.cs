namespace TallaRen.Timex.SDKService.SDKClasses
{
    /// <summary>
    /// Whether a logical time zone is one of the two built in (always open, never open) or made by a user.
    /// </summary>
    public enum EDefaultTimeZoneType
    {
        None,
        Always,
        Never
    }
}
