using System;

namespace TallaRen.Timex.GuardTourDeviceSDK.Exceptions
{
    /// <summary>
    /// Exception thrown in order to indicate that an operation with a device failed.
    /// </summary>
    [Serializable]
    internal sealed class DeviceOperationFailedException : Exception
    {
    }
}
