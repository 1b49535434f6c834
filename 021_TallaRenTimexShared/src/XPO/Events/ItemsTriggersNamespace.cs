namespace TallaRen.Timex.SDK.ExternalSystem.Items.Triggers
{
    /// <summary>
    /// SDKMultipleEventTypeAttribute imports this SDK namespace and uses nothing from it; the SDK
    /// (019) holds no type in it yet, so this marker makes it exist for the data model only.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
