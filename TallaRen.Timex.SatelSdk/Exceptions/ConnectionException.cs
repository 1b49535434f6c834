using System;

namespace TallaRen.Timex.SatelSdk.Exceptions
{
    /// <summary>
    /// Thrown when the panel cannot be reached at its address or does not answer as the protocol says.
    /// </summary>
    [Serializable]
    public class ConnectionException : Exception
    {
        public ConnectionException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
