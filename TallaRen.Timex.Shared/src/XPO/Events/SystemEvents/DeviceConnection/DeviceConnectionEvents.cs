using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.Events.SystemEvents.DeviceConnection.Terminal
{
    /// <summary>
    /// A device connected.
    /// </summary>
    public sealed class DeviceConnectedEvent1XPO : SourceEvent1XPO
    {
        public DeviceConnectedEvent1XPO(Session session) : base(session) { }
    }

    /// <summary>
    /// A device disconnected.
    /// </summary>
    public sealed class DeviceDisconnectedEvent1XPO : SourceEvent1XPO
    {
        public DeviceDisconnectedEvent1XPO(Session session) : base(session) { }
    }
}

namespace TallaRen.Timex.Shared.XPO.Events.AccessControlEvents.Common
{
    /// <summary>
    /// A door blocked by a remote command.
    /// </summary>
    public sealed class DoorBlockedByRemoteEvent1XPO : SystemEvents.SourceEvent1XPO
    {
        public DoorBlockedByRemoteEvent1XPO(Session session) : base(session) { }
    }
}

namespace TallaRen.Timex.Shared.XPO.Events.SystemEvents.DeviceConnection.AdditionalReader
{
    /// <summary>
    /// SDKClassessFactory imports the event namespaces of every kind of source; those of additional readers,
    /// regulators and terminals hold no class it uses, and the markers only make them exist.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace TallaRen.Timex.Shared.XPO.Events.SystemEvents.DeviceConnection.Regulator
{
    internal static class NamespaceMarker
    {
    }
}

namespace TallaRen.Timex.Shared.XPO.Events.AccessControlEvents.AdditionalReaderEvents
{
    internal static class NamespaceMarker
    {
    }
}

namespace TallaRen.Timex.Shared.XPO.Events.AccessControlEvents.Both
{
    internal static class NamespaceMarker
    {
    }
}

namespace TallaRen.Timex.Shared.XPO.Events.AccessControlEvents.Terminal
{
    internal static class NamespaceMarker
    {
    }
}
