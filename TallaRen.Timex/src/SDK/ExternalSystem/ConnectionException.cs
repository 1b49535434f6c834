using System;

namespace TallaRen.Timex.SDK.ExternalSystem
{
    /// <summary>
    /// Thrown by a plugin when its device or system cannot be reached.
    /// </summary>
    [Serializable]
    public class ConnectionException : Exception
    {
    }
}
