namespace TallaRen.Timex.Shared.XPO.Ext
{
    /// <summary>
    /// The door position sensor: none, or its contact open or closed while the door is shut.
    /// </summary>
    public enum PolojDveri
    {
        None = 0,
        NormallyOpen = 1,
        NormallyClosed = 2
    }
}
