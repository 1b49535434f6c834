/*
 * Represents the access control panel itself. Its product variant lives in the device info object
 * it is given, and its public properties are saved as JSON. Settings arrive either as service
 * settings in the constructor or through IElement.SetSettings, and both fill properties by name,
 * so a stored ProductVariant goes through the setter straight into the device info.
 * SynchronizeConfiguration passes the current logical time zones and the device to the shared
 * synchronizer.
 */
using System;
using TallaRen.ArmoGet.ArmoLib.LinqEx;
using TallaRen.Timex.Common;
using TallaRen.Timex.Common.ExternalSystems;
using TallaRen.Timex.PullZKPlugin.Device;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using TallaRen.Timex.SDKInternal.Common;
using TallaRen.Timex.SDKService.SDKClasses;
using Newtonsoft.Json;

using TimexDeviceInfo = TallaRen.Timex.PullZKPlugin.Device.ST_VR041EM;

namespace TallaRen.Timex.PullZKPlugin.Plugin.Elements
{
    internal class DeviceElement : T3KElement, IElement
    {
        /// <summary>
        /// Not created here: the caller supplies this instance, so variant and terminal id writes
        /// are visible to every other holder of it.
        /// </summary>
        private readonly TimexDeviceInfo deviceInfo;
        private readonly SdkRepository<LogicalTimeZone> repoTimeZones;

        private string selectedTz;

        public DeviceElement(
            Lazy<Device.Device> device,
            TimexDeviceInfo deviceInfo,
            SdkRepository<LogicalTimeZone> repoTimeZones,
            Guid id,
            string name = null,
            string serviceSettings = null)
            : base(device, id, name)
        {
            this.repoTimeZones = repoTimeZones;
            this.deviceInfo = deviceInfo;
            // With service settings present, MachineId is not copied into TerminalId.
            if (serviceSettings != null)
            {
                JsonConvert.PopulateObject(serviceSettings, this);
            }
            else
            {
                this.ProductVariant = ((int)deviceInfo.ProductVariant).ToString();
                // Copies the base class's MachineId into the device info's TerminalId.
                this.deviceInfo.TerminalId = this.MachineId;
            }
        }

        public string SelectedTz
        {
            get { return this.selectedTz; }
            set
            {
                this.selectedTz = value;
                
            }
            
        }


        public string ProductVariant
        {
            // Exposed as the enum's integer value in text, for example "2", so it round-trips
            // through the JSON settings as a string.
            get { return ((int)this.deviceInfo.ProductVariant).ToString(); }
            set
            {
                if (value != null)
                {
                    int cur;
                    // Null, non-numeric text and numbers not defined in EProductVariant are
                    // ignored and the previous variant kept, so a stored "abc" changes nothing.
                    if (int.TryParse(value, out cur))
                    {
                        if (Enum.IsDefined(typeof(EProductVariant), cur))
                        {
                            this.deviceInfo.ProductVariant = (EProductVariant)cur;
                        }
                    }
                }
            }
        }

        string IElement.GetSettings()
        {
            return JsonConvert.SerializeObject(this);
        }

        void IElement.SetSettings(string settings)
        {
            JsonConvert.PopulateObject(settings, this);
        }

        public void SynchronizeConfiguration(IElementContainer root, ILifetimeInfo lifetimeInfo)
        {
            var tzs = this.repoTimeZones.GetItems();

            // The device is passed as a delegate, so it is read only when the synchronizer invokes
            // it.
            ExternalSystemsSynchronizer.SynchronizeConfiguration(root, () => this.Device, tzs, lifetimeInfo);
        }
    }
}
