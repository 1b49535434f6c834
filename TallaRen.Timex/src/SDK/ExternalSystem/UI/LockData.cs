namespace TallaRen.Timex.SDK.ExternalSystem.UI
{
    /// <summary>
    /// An object that an element's settings use, as a settings control reports it.
    /// </summary>
    public sealed class LockData
    {
        public LockData(ELockDataType lockObjectType, string lockObjectId)
        {
            this.LockObjectType = lockObjectType;
            this.LockObjectId = lockObjectId;
        }

        public ELockDataType LockObjectType { get; }

        public string LockObjectId { get; }
    }
}
