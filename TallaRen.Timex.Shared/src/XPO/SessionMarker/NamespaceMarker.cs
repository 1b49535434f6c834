namespace TallaRen.Timex.Shared.XPO.SessionMarker
{
    /// <summary>
    /// EmployerXPO imports this namespace and uses nothing from it; the marker only makes it exist.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
