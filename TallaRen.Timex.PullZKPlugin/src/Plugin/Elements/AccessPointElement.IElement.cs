/*
 * Represents one door of a panel as an element that the host can open, close and hold open. Each
 * command first calls CheckConnect on the shared, lazily created device. It then drives the door
 * whose number comes from the JSON-backed AccessPointProperties, so settings must be applied
 * before commands address the right door.
 */
using System;
using Newtonsoft.Json;
using TallaRen.Timex.PullZKPlugin.Sdk;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces;
using TallaRen.Timex.SDK.ExternalSystem.Events;

namespace TallaRen.Timex.PullZKPlugin.Plugin.Elements
{
    internal sealed partial class AccessPointElement : IElement, IOpenDoor, ICloseDoor, IUnblockDoor
    {
        /// <summary>
        /// Value creates the device on first use, so constructing this element does not contact the
        /// device.
        /// </summary>
        private readonly Lazy<PullZKPlugin.Device.Device> device;
        private readonly PullZKPlugin.Plugin.Properties.AccessPointProperties properties = new PullZKPlugin.Plugin.Properties.AccessPointProperties();

        public AccessPointElement(Lazy<PullZKPlugin.Device.Device> device, string id, string name)
        {
            this.device = device;
            this.Id = id;
            this.Name = name;
        }

        /// <summary>
        /// Turns normal-open state off, then calls OpenDoor with 0 where OpenDoor otherwise passes
        /// DoorUnlockTimeout, then turns normal-open state back on. All three calls run in this
        /// order on the same door number.
        /// </summary>
        public void CloseDoor(IElementContainer elementContainer, ILifetimeInfo lifetimeInfo)
        {
            this.device.Value.CheckConnect();
            this.device.Value.DisableNormalOpenState(this.properties.Number);
            this.device.Value.OpenDoor(this.properties.Number, 0);
            this.device.Value.EnableNormalOpenState(this.properties.Number);
        }

        #region IElement
        public string Id { get; }

        public string Name { get; }

        public EType Type
        {
            get
            {
                return EType.AccessPoint;
            }
        }

        public EStatus Status { get; set; }

        /// <summary>
        /// Merges the JSON into the existing properties object, so fields absent from the JSON keep
        /// their current values.
        /// </summary>
        public void SetSettings(string settings)
        {
            JsonConvert.PopulateObject(settings, this.properties);
        }

        public string GetSettings()
        {
            return JsonConvert.SerializeObject(this.properties);
        }

        public string GetServiceSettings()
        {
            return null;
        }
        #endregion

        #region IOpenDoor
        /// <summary>
        /// The door number and unlock timeout are read at call time, so a SetSettings call made
        /// beforehand changes both.
        /// </summary>
        public void OpenDoor(IElementContainer elementContainer, ILifetimeInfo lifetimeInfo)
        {
            this.device.Value.CheckConnect();
            this.device.Value.OpenDoor(this.properties.Number, this.properties.DoorUnlockTimeout);
        }
        #endregion

        #region IUnblockDoor
        /// <summary>
        /// Enables normal-open state before calling OpenDoor with 0xff as its second argument, the
        /// reverse of the order CloseDoor uses.
        /// </summary>
        public void UnblockDoor(IElementContainer elementContainer, ILifetimeInfo lifetimeInfo)
        {
            this.device.Value.CheckConnect();
            this.device.Value.EnableNormalOpenState(this.properties.Number);
            this.device.Value.OpenDoor(this.properties.Number, 0xff);
        }
        #endregion
    }
}
