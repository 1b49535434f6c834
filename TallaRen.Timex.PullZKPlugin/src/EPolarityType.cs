namespace TallaRen.Timex.PullZKPlugin
{
    /// <summary>
    /// The contact of a door sensor while the door is shut.
    /// </summary>
    internal enum EPolarityType
    {
        NormallyOpen,
        NormallyClosed
    }
}
