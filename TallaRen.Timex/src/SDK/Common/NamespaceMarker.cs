namespace TallaRen.Timex.SDK.Common
{
    /// <summary>
    /// The rule-engine plugins (016) import this namespace and use nothing from it; the marker only makes it exist.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
