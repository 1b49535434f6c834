namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// An employee's gender. Stored by number, so the values are explicit.
    /// </summary>
    public enum Gender
    {
        None = 0,
        Male = 1,
        Female = 2
    }
}
