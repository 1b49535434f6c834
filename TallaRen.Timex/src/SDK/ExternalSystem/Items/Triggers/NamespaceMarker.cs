namespace TallaRen.Timex.SDK.ExternalSystem.Items.Triggers
{
    /// <summary>
    /// The data model's SDKMultipleEventTypeAttribute imports this namespace and uses nothing from it;
    /// no SDK type of the first commit's callers lives in it, so this marker makes it exist.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
