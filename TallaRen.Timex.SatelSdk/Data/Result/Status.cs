namespace TallaRen.Timex.SatelSdk.Data.Result
{
    /// <summary>
    /// One zone, partition, output or door of a state read, and whether that state is set for it.
    /// </summary>
    public class Status
    {
        public Status(int number, bool isSet)
        {
            Number = number;
            IsSet = isSet;
        }

        public int Number { get; }

        public bool IsSet { get; }
    }
}
