/*
 * Plugin entry point for the ST-VR041EM controller. It owns the connection properties and a single
 * device info object, which it shares with its settings controls and with the panel element. The
 * Device is wrapped in a Lazy that RecreateSdk rebuilds whenever connection settings change, so
 * nothing connects until a caller reads its Value. FillElements maps every node of the element
 * tree to an element class by type. The logical time zone repository is subscribed to change
 * notifications in the constructor and unsubscribed in Dispose.
 */
using System;
using System.Collections.Generic;
using TallaRen.ArmoGet.ArmoLib.LinqEx;
using TallaRen.Timex.Common.ExternalSystems;
using TallaRen.Timex.PullZKPlugin.Device;
using TallaRen.Timex.PullZKPlugin.Plugin.Elements;
using TallaRen.Timex.PullZKPlugin.Plugin.Properties;
using TallaRen.Timex.PullZKPlugin.Plugin.UI;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.Attributes;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using TallaRen.Timex.SDK.ExternalSystem.UI;
using TallaRen.Timex.SDKInternal.Common;
using TallaRen.Timex.SDKService.SDKClasses;
using Newtonsoft.Json;

namespace TallaRen.Timex.PullZKPlugin.Plugin
{
    [ExternalSystemPlugin(DeviceName, EGroup.Controller, "18a20baa-8e94-4851-abca-0ac35ceb32f1")]
    [AccessLevelsLimits(TimeZonesCountPerAccessLevel = 5, TimeZonesCountPerSystem = 255)]
    internal sealed class PullZkPlugin : IPlugin
    {
        public const string DeviceName = "ST-VR041EM";
        /// <summary>
        /// Changed in place by SetConnectionSettings, never replaced, so the settings panel and the
        /// device factory lambda keep seeing current values.
        /// </summary>
        private readonly ConnectionProperties connectionProperties = new ConnectionProperties();
        private readonly ST_VR041EM deviceInfo = new ST_VR041EM();
        /// <summary>
        /// Built once and reused for the Settings appearance, whereas the wizard control is
        /// recreated on every request.
        /// </summary>
        private readonly Lazy<SettingsPanelConnectionControl> connectionPropertiesPanelControl;
        private readonly Lazy<PullZKSearchingControl> searchingControl = new Lazy<PullZKSearchingControl>(() => new PullZKSearchingControl());
        private readonly SdkRepository<LogicalTimeZone> repoTimeZones;
        /// <summary>
        /// A null entry marks a type that is known but has no settings control; GetSettingsControl
        /// returns null for it and throws only for types missing from the dictionary.
        /// </summary>
        private readonly Dictionary<EType, Lazy<SettingsControl>> settingsControls;

        /// <summary>
        /// Null only between DisposeSdk and the assignment in RecreateSdk.
        /// </summary>
        private Lazy<Device.Device> device;

        public PullZkPlugin()
        {
            this.repoTimeZones = new SdkRepository<LogicalTimeZone>(
                (sdk, session) => sdk.GetPackLogicalTimeZones(session, 0, 0, null),
                (sdk, session, ids) => sdk.GetLogicalTimeZones(session, ids),
                item => item.Oid,
                item => item.IsDeleted,
                ENotificationType.LogicalTimeZones);
            // Paired with UnsubscribeFromChanges in Dispose.
            this.repoTimeZones.SubscribeOnChanges();
            this.settingsControls = new Dictionary<EType, Lazy<SettingsControl>> {
                { EType.AccessControlPanel, new Lazy<SettingsControl>(() => new AccessControlPanelControl(deviceInfo)) },
                { EType.AccessPoint, new Lazy<SettingsControl>(() => new AccessPointSettingsControl(deviceInfo,this.repoTimeZones)) },
                { EType.Reader, new Lazy<SettingsControl>(() => new ReaderSettingsControl(deviceInfo)) },
                { EType.RegistrationPoint, null },
                { EType.ExitButton, null },
                { EType.DoorSensor, null },
                { EType.Input, null },
                { EType.SimpleIdentifierReader, null },
                { EType.Lock, null },
                };
            // Creates the first lazy device from default connection properties; no Device object
            // exists until Value is read.
            this.RecreateSdk();
            this.connectionPropertiesPanelControl = new Lazy<SettingsPanelConnectionControl>(() => new SettingsPanelConnectionControl(this.connectionProperties));
        }

        public bool HasConfigurationControl(EAppearanceType type)
        {
            return true;
        }

        public SettingsControl GetConfigurationControl(ConfigurationContainer container, EAppearanceType type)
        {
            // A new control is built on each call, all bound to the same connection properties and
            // device info.
            return new PullZKConfigurationControl(container, type, this.connectionProperties, this.deviceInfo);
        }

        public ConfigurationContainer GetConfiguration(string settings)
        {
            return JsonConvert.DeserializeObject<PullZKConfigurationProperties>(settings).Composite;
        }

        /// <summary>
        /// Disposes the device only if it was ever created.
        /// </summary>
        public void Dispose()
        {
            this.repoTimeZones.UnsubscribeFromChanges();
            this.DisposeSdk();
        }

        public void OnStart(IElementContainer root)
        {
        }

        public void OnStop(IElementContainer root)
        {
        }

        public void SetTimeZone(TimeZoneInfo timeZoneInfo)
        {
        }

        /// <summary>
        /// Walks the root and all its descendants. Only panel and access point elements get the
        /// device, and they keep the Lazy instance current at this call even if RecreateSdk later
        /// assigns a new one. An unknown type throws ArgumentException and leaves the remaining
        /// nodes without elements. Stored Settings are applied after construction, so for the panel
        /// they override values taken from ServiceSettings.
        /// </summary>
        public void FillElements(IElementContainer root)
        {
            root.SelfWithChildren().ForEach(item => {
                switch (item.Type) {
                    case EType.AccessControlPanel: item.Element = new DeviceElement(this.device, this.deviceInfo, this.repoTimeZones, item.ElementId, item.Name, item.ServiceSettings); break;
                    case EType.AccessPoint: item.Element = new AccessPointElement(this.device, item.ElementId, item.Name); break;
                    case EType.Reader: item.Element = new ReaderElement(item.ElementId, item.Name); break;
                    case EType.RegistrationPoint: item.Element = new RegistrationPointElement(item.ElementId, item.Name); break;
                    case EType.ExitButton: item.Element = new ExitButtonElement(item.ElementId, item.Name); break;
                    case EType.DoorSensor: item.Element = new DoorSensorElement(item.ElementId, item.Name); break;
                    case EType.Input: item.Element = new InputElement(item.ElementId, item.Name); break;
                    case EType.Lock:
                    // Lock and SimpleIdentifierReader both map to LockElement.
                    case EType.SimpleIdentifierReader: item.Element = new LockElement(item.ElementId, item.Name); break;
                    default: throw new ArgumentException();
                };
                item.Settings.IfNotNull(settings => {
                    item.Element.SetSettings(settings);
                });
            });
        }

        public SettingsControl GetConnectionSettingsControl(EAppearanceType type)
        {
            switch (type)
            {
                case EAppearanceType.Wizard:
                    // Each wizard control is new and seeded with the current connection properties
                    // serialized to JSON.
                    return new WizardConnectionSettingsControl().Do(item => item.SetSettings(JsonConvert.SerializeObject(this.connectionProperties)));

                case EAppearanceType.Settings:
                    return this.connectionPropertiesPanelControl.Value;

                default:
                    throw new ArgumentException();
            }
        }

        public SettingsControl GetSettingsControl(EType type)
        {
            if (!this.settingsControls.ContainsKey(type))
            {
                throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }

            // Lazy controls are built on the first request and the same instance is returned
            // afterwards.
            return this.settingsControls[type] != null ? this.settingsControls[type].Value : null;
        }

        public void SetConnectionSettings(string settings)
        {
            // An exact string match skips the rebuild; any textual difference, even formatting or
            // property order, counts as a change.
            if (settings==JsonConvert.SerializeObject(this.connectionProperties)) return;

            // PopulateObject merges into the existing object, so properties missing from the
            // incoming JSON keep their earlier values.
            JsonConvert.PopulateObject(settings, this.connectionProperties);
            this.RecreateSdk();
        }

        public string GetConnectionSettings()
        {
            return JsonConvert.SerializeObject(this.connectionProperties);
        }

        public void TestConnection(ICanceler canceler)
        {
            // Reading Value constructs the Device on the first call after any rebuild.
            device.Value.Connect();
        }

        public void SynchronizeConfiguration(IElementContainer root, ILifetimeInfo lifetimeInfo)
        {
            (root.Element as DeviceElement)?.SynchronizeConfiguration(root, lifetimeInfo);
        }

        public void ReadConfiguration(IElementContainer root, ILifetimeInfo lifetimeInfo)
        {
        }
        
        public void FinalizePlugin(IElementContainer root)
        {
        }

        public ECategoryRequiringSynchronization GetCategoriesRequiringSynchronization()
        {
            return ECategoryRequiringSynchronization.AccessPassport |
                   ECategoryRequiringSynchronization.ExtendedIdentifiers |
                   ECategoryRequiringSynchronization.SimpleIdentifiers;
        }

        public string Search(string searchSettings, ICanceler canceler)
        {
            // Uses the static search on Device, independent of the current connection settings,
            // and returns its result as JSON.
            return JsonConvert.SerializeObject(Device.Device.SearchDevice(searchSettings));
        }

        public SearchingControl GetSearchingControl()
        {
            return this.searchingControl.Value;
        }

        #region Helper Methods
        private void DisposeSdk()
        {
            // Checking IsValueCreated avoids constructing a Device just to dispose it.
            if (this.device?.IsValueCreated == true)
            {
                this.device.Value.Dispose();
            }
            this.device = null;
        }

        private void RecreateSdk()
        {
            this.DisposeSdk();
            // The lambda reads the connection properties when Value is first accessed, not now, so
            // changes made before first use still apply.
            this.device = new Lazy<Device.Device>(() => new Device.Device(this.connectionProperties.Ip, this.connectionProperties.Port,
                this.connectionProperties.DeviceId, this.connectionProperties.ComPort, this.connectionProperties.Rate, this.connectionProperties.ConnectionType,this.connectionProperties.ConnectionPassword,this.deviceInfo
                ));
        }
        #endregion
    }
}
