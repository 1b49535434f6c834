/*
 * Represents an access point in the element tree. Unlike the sensor, button, input, lock, reader
 * and registration point elements, it takes the plugin's lazily created device and hands it to the
 * base.
 */
using System;
using TallaRen.ArmoGet.ArmoLib.LinqEx;
using TallaRen.Timex.Common;
using TallaRen.Timex.PullZKPlugin.Device;
using TallaRen.Timex.PullZKPlugin.Device.Commands;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using Newtonsoft.Json;

namespace TallaRen.Timex.PullZKPlugin.Plugin.Elements
{
    internal partial class AccessPointElement : T3KElement
    {
        
        public AccessPointElement(
            Lazy<Device.Device> device,
            Guid id,
            string name = null) : base(device, id, name)
        {
        }

      
    }
}
