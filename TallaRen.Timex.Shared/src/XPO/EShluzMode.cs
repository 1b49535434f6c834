namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// The mode of a sluice gate (ShluzXPO). Stored by number; members are added with the part that
    /// first names them, each with an explicit value.
    /// </summary>
    public enum EShluzMode
    {
    }
}
