namespace TallaRen.Timex.SDK.ExternalSystem.Fields
{
    /// <summary>
    /// The plugins import this namespace and use nothing from it; the marker only makes it exist.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
