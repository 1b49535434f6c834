namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// How a terminal's Wiegand format is set: found by the terminal, or the format the user wrote.
    /// </summary>
    public enum TerminalWiegandType
    {
        Auto,
        Manual
    }
}
