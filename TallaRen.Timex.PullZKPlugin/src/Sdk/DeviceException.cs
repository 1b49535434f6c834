using System;

namespace TallaRen.Timex.PullZKPlugin.Sdk
{
    /// <summary>
    /// A PullSDK call that failed, with the library's error code (-1 and -2: no connection).
    /// </summary>
    [Serializable]
    public sealed class DeviceException : Exception
    {
        public DeviceException(long errCode)
            : base($"The device answered error {errCode}.")
        {
            this.ErrCode = errCode;
        }

        public long ErrCode { get; }
    }
}
