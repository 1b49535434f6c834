namespace TallaRen.Timex.SDK.ExternalSystem
{
    /// <summary>
    /// How an element's configuration in the database stands against the system it describes.
    /// Stored by number, so the values are explicit.
    /// </summary>
    public enum ESynchronizationStatus
    {
        NotSynchronized = 0,
        Synchronized = 1,
        NeedSynchronization = 2,
        Error = 3,
        Added = 4,
        MarkedForDeletion = 5,
        NoDirection = 6,
        NotConfigured = 7,
    }
}
