namespace TallaRen.Timex.Shared.Interfaces
{
    /// <summary>
    /// A unit of work that the tools run.
    /// </summary>
    public interface ICommand
    {
        void Execute();
    }
}
