namespace TallaRen.Timex.Common.CommonExtensions
{
    /// <summary>
    /// Parts import this namespace; what they use of it stands elsewhere, so the marker only makes it exist.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
