namespace TallaRen.ArmoGet.ArmoLib.DebugEx
{
    /// <summary>
    /// The Lenel plugin's element imports this namespace and uses nothing from it; the marker only makes it exist.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
