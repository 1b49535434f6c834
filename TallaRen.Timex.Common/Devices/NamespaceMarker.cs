namespace TallaRen.Timex.Common.Devices
{
    /// <summary>
    /// The plugins import this namespace and use nothing from it; the marker only makes it exist.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
