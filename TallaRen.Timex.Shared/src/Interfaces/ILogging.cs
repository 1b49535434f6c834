namespace TallaRen.Timex.Shared.Interfaces
{
    /// <summary>
    /// Progress of the operations of a running task: each operation has a number of steps that the
    /// worker counts off.
    /// </summary>
    public interface ILogging
    {
        void LogOperationStart(string description, int stepsCount);

        void IncCounter(int steps);

        void LogOperationClose();
    }
}
