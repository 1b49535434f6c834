// The parts import these namespaces of the client library and use nothing from them; the markers only
// make them exist.
namespace TallaRen.Timex.Common.Restriction
{
    internal static class NamespaceMarker
    {
    }
}

namespace TallaRen.Timex.Common.Service
{
    internal static class NamespaceMarker
    {
    }
}

namespace TallaRen.Timex.Common.ExternalSystems
{
    internal static class NamespaceMarker
    {
    }
}
