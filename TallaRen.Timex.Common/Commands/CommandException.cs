using System;

namespace TallaRen.Timex.Common.Commands
{
    /// <summary>
    /// How bad the failure of a command is.
    /// </summary>
    public enum EErrorType
    {
        Warning,
        Error
    }

    /// <summary>
    /// A command that cannot go on; the message says why, for the user.
    /// </summary>
    [Serializable]
    public class CommandException : Exception
    {
        public CommandException(EErrorType errorType, string message)
            : base(message)
        {
            this.ErrorType = errorType;
        }

        public EErrorType ErrorType { get; }
    }
}
