/*
 * Common base for plugin elements: it holds the fixed id and name, a settable status and the DVR
 * proxy that subclasses talk through. Each subclass supplies its own element type and settings
 * serialization.
 */
using TallaRen.SmartStationPlugin.Common;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;

namespace TallaRen.SmartStationPlugin.Elements
{
    internal abstract class BaseElement : IElement
    {
        protected readonly IDvrProxy DvrProxy;
        internal BaseElement(string id, string name, IDvrProxy proxy)
        {
            Id = id;
            Name = name;
            DvrProxy = proxy;
		}

        public string Id { get; }
        public string Name { get; }
        public EStatus Status { get; set; }
        public abstract EType Type { get; }

        /// <summary>
        /// Returns null unless a subclass overrides it.
        /// </summary>
        public virtual string GetServiceSettings()
        {
            return null;
        }

        public abstract void SetSettings(string settings);
        public abstract string GetSettings();
    }
}
