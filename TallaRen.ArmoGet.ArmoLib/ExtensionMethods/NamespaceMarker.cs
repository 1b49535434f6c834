namespace TallaRen.ArmoGet.ArmoLib.ExtensionMethods
{
    /// <summary>
    /// The event type attributes of the data model import this namespace and use nothing from it;
    /// the marker only makes it exist.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
