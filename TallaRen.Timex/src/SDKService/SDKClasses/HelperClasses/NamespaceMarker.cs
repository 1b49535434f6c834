namespace TallaRen.Timex.SDKService.SDKClasses.HelperClasses
{
    /// <summary>
    /// SDKClassessFactory imports this namespace and uses nothing from it; the marker only makes it exist.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
