namespace TallaRen.Timex
{
    /// <summary>
    /// The kind of object that an element's settings hold on to, so that it is not deleted while
    /// used. Stored by number, so the values are explicit.
    /// </summary>
    public enum ELockDataType
    {
        TimeZone = 0,
        LogicalTimeZone = 1,
    }
}
