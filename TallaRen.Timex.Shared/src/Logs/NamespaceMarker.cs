namespace TallaRen.Timex.Shared.Logs
{
    /// <summary>
    /// SDKClassessFactory imports this namespace and uses nothing from it; the marker only makes it exist.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
