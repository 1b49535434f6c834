namespace TallaRen.Timex.Shared.CommonClasses
{
    /// <summary>
    /// How a device is linked: by its serial/USB port or over the network.
    /// </summary>
    public enum DeviceConnectionType
    {
        Usb = 0,
        Net = 1
    }
}
