using System;

namespace TallaRen.Timex.Skuds.ZKSoftware.Interaction.ZKSoftwareTerminal
{
    /// <summary>
    /// A terminal refused a call; Error is the SDK's last error code.
    /// </summary>
    internal sealed class TerminalException : Exception
    {
        public TerminalException(int error, string message)
            : base(message)
        {
            Error = error;
        }

        public int Error { get; }
    }
}
