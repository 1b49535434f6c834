namespace TallaRen.TimexInternal.Main
{
    /// <summary>
    /// DeviceElement imports this namespace of the Timex client and uses nothing from it; the marker only
    /// makes it exist.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
