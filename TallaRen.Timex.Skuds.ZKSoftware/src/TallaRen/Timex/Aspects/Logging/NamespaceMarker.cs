namespace TallaRen.Timex.Aspects.Logging
{
    /// <summary>
    /// ZKSdkProxy imports this namespace of the logging aspects and uses nothing from it; the marker
    /// only makes it exist.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
