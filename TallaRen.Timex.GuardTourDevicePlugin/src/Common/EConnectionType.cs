/*
 * Lists the kinds of device connection the guard tour SDK wrapper can probe.
 */
namespace TallaRen.Timex.GuardTourDevicePlugin.Common
{
    internal enum EConnectionType
    {
        V4,
        V5,
        V8,
        DockStation
    }
}
