namespace TallaRen.Timex
{
    /// <summary>
    /// How a person identifies at a reader. Access levels keep the number, so the values are
    /// explicit.
    /// </summary>
    public enum EIdentificationMode
    {
        None = 0,
        Card = 1,
        Pass = 2,
        CardOrPin = 3,
        CardAndPin = 4,
        CardByPin = 5,
    }
}
