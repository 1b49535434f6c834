using System;

namespace TallaRen.Timex.PullZKPlugin.Plugin.Elements
{
    /// <summary>
    /// The base of the elements' older constructors: an element known by a Guid, with the device
    /// it reaches when it has one (doors), or none.
    /// </summary>
    internal abstract class T3KElement
    {
        private readonly Lazy<PullZKPlugin.Device.Device> device;
        private readonly Guid elementGuid;
        private readonly string elementName;

        protected T3KElement()
        {
        }

        protected T3KElement(Lazy<PullZKPlugin.Device.Device> device, Guid id, string name)
        {
            this.device = device;
            this.elementGuid = id;
            this.elementName = name;
        }
    }
}
