// Stand-in for DevExpress.Persistent.Base: the model imports the namespace and uses nothing from it; this marker
// only makes the namespace exist.
namespace DevExpress.Persistent.Base
{
    internal static class NamespaceMarker
    {
    }
}
