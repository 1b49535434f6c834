using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using DevExpress.Xpo.DB;
using SmartStationDvr;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;

namespace Timex.Tests.SmartStation
{
    /// <summary>
    /// A recorder stand-in of its own for each test, on a free port, and the connection settings
    /// that point the plugin at it. The plugin stores events in the process's XPO store.
    /// </summary>
    public abstract class DvrFixture : IDisposable
    {
        protected readonly DvrServer Server;

        protected DvrFixture()
        {
            InMemoryDataStore.Default.Reset();
            Server = new DvrServer(Ports.Free());
        }

        protected string ConnectionSettings => $"{{\"Host\":\"127.0.0.1\",\"Port\":{Server.Port},\"RtmpPort\":1935}}";

        public virtual void Dispose()
        {
            Server.Dispose();
        }
    }

    /// <summary>
    /// The host's record of one element, as a test builds it.
    /// </summary>
    internal sealed class Container : IElementContainer
    {
        public Container(EType type, string elementId, string name, string settings = null, params Container[] children)
        {
            (Type, ElementId, Name, Settings, Children) = (type, elementId, name, settings, children.ToList());
        }

        public string Id { get; } = Guid.NewGuid().ToString();

        public string ElementId { get; }

        public string Name { get; }

        public EType Type { get; }

        public IElement Element { get; set; }

        public string Settings { get; }

        public string ServiceSettings => null;

        public ESynchronizationStatus SynchronizationStatus => ESynchronizationStatus.NotConfigured;

        public List<Container> Children { get; }

        IEnumerable<IElementContainer> IElementContainer.Children => Children;
    }
}
