namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// The ZK fingerprint algorithm version of a template. Stored by number, so the values are
    /// explicit.
    /// </summary>
    public enum FingerPrintType
    {
        ZK9 = 0,
        ZK10 = 1
    }
}
