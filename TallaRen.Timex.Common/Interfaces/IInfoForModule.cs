namespace TallaRen.Timex.Common.Interfaces
{
    /// <summary>
    /// What the client hands a module (such as an employee identification tab) when it initializes it. Nothing
    /// in the parts reads a member of it.
    /// </summary>
    public interface IInfoForModule
    {
    }
}
