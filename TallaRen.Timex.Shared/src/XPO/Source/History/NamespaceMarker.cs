namespace TallaRen.Timex.Shared.XPO.Source.History
{
    /// <summary>
    /// RabochayaOblastXPO imports this namespace and uses nothing from it; the marker only makes it
    /// exist.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
