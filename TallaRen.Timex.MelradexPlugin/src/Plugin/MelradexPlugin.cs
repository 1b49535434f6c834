/*
 * Connects the controller to the host. It supplies the settings and configuration controls, turns
 * the element tree into element objects, and hands upload, connection test and start/stop to them.
 * The constructor ties a single ConnectionProperties object to the single Sdk instance, and
 * FillElements gives that same Sdk to every element that talks to the controller. The time zone
 * from SetTimeZone reaches a device element when the element is made and again on each upload.
 * OnStart and OnStop start and stop the shared device data provider and the realtime subscription
 * of the root element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TallaRen.ArmoGet.ArmoLib.LinqEx;
using TallaRen.GalvoLor;
using TallaRen.GalvoLor.Communication;
using TallaRen.Timex.MelradexPlugin.MelradexUploader.ReaderIndication;
using TallaRen.Timex.MelradexPlugin.Plugin.Elements;
using TallaRen.Timex.MelradexPlugin.Plugin.Properties;
using TallaRen.Timex.MelradexPlugin.Plugin.UI;
using TallaRen.Timex.MelradexPlugin.Realtime;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.Attributes;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using TallaRen.Timex.SDK.ExternalSystem.UI;
using TallaRen.Timex.SDKInternal.Common;
using TallaRen.Timex.SDKService.SDKClasses;
using Newtonsoft.Json;

namespace TallaRen.Timex.MelradexPlugin.Plugin
{
    /// <summary>
    /// Plugin entry point for the ST-NC441 access controller, driven through the GalvoLor SDK: one SDK
    /// instance over the connection settings serves all elements. While the plugin runs, the
    /// controller's pushed events are stored (when monitoring is on) and the employee cache is kept.
    /// </summary>
    [ExternalSystemPlugin(DeviceName, EGroup.Controller, "3c6e1f52-8a7d-4b0e-9f41-6d2c5a8b7e13")]
    internal sealed class MelradexPlugin : IPlugin
    {
        /// <summary>
        /// Also used as the device name in the ExternalSystemPlugin attribute above the class.
        /// </summary>
        public const string DeviceName = "ST-NC441";

        /// <summary>
        /// The firmware version the SDK is made for (RelevanceVersionAuditor.RelevantFirmwareVersion),
        /// the version of the firmware the plugin carries.
        /// </summary>
        public const string SdkVersion = "6012";

        /// <summary>
        /// Assigned to the SDK in the constructor and never replaced afterwards.
        /// SetConnectionSettings fills this same instance, so the object assigned to
        /// galvoLor.ConnectionProperties is always the one that holds the current settings.
        /// </summary>
        private readonly ConnectionProperties connectionProperties = new ConnectionProperties();
        /// <summary>
        /// One instance serves the connection test, the device, access point, input and output
        /// elements, and the descriptor read in TestConnection.
        /// </summary>
        private readonly IGalvoLor galvoLor = new Sdk();
        private readonly SdkRepository<LogicalTimeZone> repoTimeZones;
        private readonly Dictionary<EType, Lazy<SettingsControl>> settingsControls;
        /// <summary>
        /// Stays the local zone until SetTimeZone is called. Elements made by FillElements keep the
        /// zone they were given, because the method replaces this field rather than changing the
        /// object.
        /// </summary>
        private TimeZoneInfo timeZone = TimeZoneInfo.Local;

        public MelradexPlugin()
        {
            galvoLor.ConnectionProperties = connectionProperties;
            // Tells the repository how to load all logical time zones and selected ones by id,
            // what their key and deleted flag are, and which notification concerns them. Its
            // Collection feeds the access point control.
            repoTimeZones = new SdkRepository<LogicalTimeZone>(
                (sdk, session) => sdk.GetPackLogicalTimeZones(session, 0, 0, null),
                (sdk, session, ids) => sdk.GetLogicalTimeZones(session, ids),
                item => item.Oid,
                item => item.IsDeleted,
                ENotificationType.LogicalTimeZones);
            // Each control is created on the first GetSettingsControl call for its type; later
            // calls return that same instance. Lock, Input, ExitButton and DoorSensor use the same
            // control class but get separate instances.
            settingsControls = new Dictionary<EType, Lazy<SettingsControl>>
            {
                { EType.AccessControlPanel, new Lazy<SettingsControl>(() => new MelradexSettingsGridControl()) },
                { EType.AccessPoint, new Lazy<SettingsControl>(() => new MelradexAccessPointControl(repoTimeZones.Collection)) },
                { EType.Reader, new Lazy<SettingsControl>(() => new MelradexReaderControl()) },
                { EType.Output, new Lazy<SettingsControl>(() => new MelradexOutputControl()) },
                { EType.RegistrationPoint, new Lazy<SettingsControl>(() => new MelradexRegistrationPointControl()) },
                { EType.Lock, new Lazy<SettingsControl>(() => new MelradexNumberPropertyControl()) },
                { EType.Input, new Lazy<SettingsControl>(() => new MelradexNumberPropertyControl()) },
                { EType.ExitButton, new Lazy<SettingsControl>(() => new MelradexNumberPropertyControl()) },
                { EType.DoorSensor, new Lazy<SettingsControl>(() => new MelradexNumberPropertyControl()) },
            };
        }

        public bool HasConfigurationControl(EAppearanceType type)
        {
            // Every appearance type has a configuration control.
            return true;
        }

        public SettingsControl GetConfigurationControl(ConfigurationContainer container, EAppearanceType type)
        {
            // A new control on each call, working on the shared connection properties.
            return new MelradexConfigurationControl(container, connectionProperties, type);
        }

        /// <summary>
        /// The element tree of the configuration control's settings.
        /// </summary>
        public ConfigurationContainer GetConfiguration(string settings)
        {
            // Non-public parameterless constructors are allowed, so ConfigurationProperties can be
            // created even without a public one. Only its Composite is returned.
            return JsonConvert.DeserializeObject<ConfigurationProperties>(settings,
                new JsonSerializerSettings { ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor }).Composite;
        }

        public void Dispose()
        {
        }

        public void OnStart(IElementContainer root)
        {
            // The data provider starts before the realtime subscription; OnStop undoes the two in
            // the reverse order.
            DeviceDataProviderSingleton.Instance.Start();
            (root.Element as DeviceElement)?.SubscribeRealtimeIfNeed(root.Id);
        }

        public void OnStop(IElementContainer root)
        {
            RealtimeServiceSingleton.Instance.Unsubscribe(root.Id);
            DeviceDataProviderSingleton.Instance.Stop();
        }

        public void SetTimeZone(TimeZoneInfo timeZoneInfo)
        {
            timeZone = timeZoneInfo;
        }

        /// <summary>
        /// Any element type the plugin does not make aborts the fill with ArgumentException.
        /// </summary>
        public void FillElements(IElementContainer root)
        {
            // Walks the root and all its descendants. When an unknown type throws, the elements
            // already assigned earlier in the walk keep their objects.
            root.SelfWithChildren().ForEach(item =>
            {
                switch (item.Type)
                {
                    case EType.AccessControlPanel: item.Element = new DeviceElement(item.ElementId, item.Name, item.ServiceSettings, galvoLor, timeZone); break;
                    case EType.AccessPoint: item.Element = new AccessPointElement(item.ElementId, item.Name, galvoLor, item.Children); break;
                    case EType.Reader: item.Element = new ReaderElement(item.ElementId, item.Name); break;
                    case EType.RegistrationPoint: item.Element = new RegistrationPointElement(item.ElementId, item.Name); break;
                    case EType.Lock: item.Element = new LockElement(item.ElementId, item.Name); break;
                    case EType.Input:
                    case EType.ExitButton:
                    // The three input kinds share InputElement, which receives the tree type to
                    // tell them apart.
                    case EType.DoorSensor: item.Element = new InputElement(item.ElementId, item.Name, item.Type, galvoLor); break;
                    case EType.Output: item.Element = new OutputElement(item.ElementId, item.Name, galvoLor); break;
                    default: throw new ArgumentException();
                }

                // Stored settings are applied only when present; otherwise the new element keeps
                // its own defaults.
                item.Settings.IfNotNull(settings => item.Element.SetSettings(settings));
            });
        }

        /// <summary>
        /// The wizard asks for address, port and password; the settings panel shows them in the
        /// controller's settings grid.
        /// </summary>
        public SettingsControl GetConnectionSettingsControl(EAppearanceType type)
        {
            SettingsControl control;
            if (type == EAppearanceType.Wizard)
            {
                control = new MelradexWizardConnectionControl();
            }
            else
            {
                var grid = new MelradexSettingsGridControl();
                // These eight DeviceProperties names are passed to the grid with false. Ip, Port
                // and Password are not among them.
                grid.SetCustomBehaviour(new[] { nameof(DeviceProperties.Netmask), nameof(DeviceProperties.Gateway), nameof(DeviceProperties.ServerIp),
                    nameof(DeviceProperties.ServerPort), nameof(DeviceProperties.IsMonitoringEnabled), nameof(DeviceProperties.MacAddress),
                    nameof(DeviceProperties.ControllerNumber), nameof(DeviceProperties.FirmwareVersion) }, false);
                control = grid;
            }

            // The control is loaded from the JSON of the current connection properties, so it
            // shows the values last set.
            control.SetSettings(GetConnectionSettings());
            return control;
        }

        public SettingsControl GetSettingsControl(EType type)
        {
            if (!settingsControls.ContainsKey(type))
            {
                // Thrown for Holidays, registration point types outside the table, or any other
                // type without a control.
                throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }

            return settingsControls[type].Value;
        }

        public void SetConnectionSettings(string settings)
        {
            // PopulateObject overwrites only the properties present in the JSON; every other
            // property keeps its current value.
            JsonConvert.PopulateObject(settings, connectionProperties);
        }

        public string GetConnectionSettings()
        {
            return JsonConvert.SerializeObject(connectionProperties);
        }

        public void TestConnection(ICanceler canceler)
        {
            // The test passes when reading the descriptor returns; any SDK exception propagates to
            // the caller as the failure.
            galvoLor.GetDescriptor();
        }

        /// <summary>
        /// Uploads what changed since the last upload; Reconfigure of the controller uploads all.
        /// </summary>
        public void SynchronizeConfiguration(IElementContainer root, ILifetimeInfo lifetimeInfo)
        {
            (root.Element as DeviceElement)?.UploadToDevice(root, lifetimeInfo, timeZone);
        }

        public void ReadConfiguration(IElementContainer root, ILifetimeInfo lifetimeInfo)
        {
        }

        public void FinalizePlugin(IElementContainer root)
        {
        }

        public ECategoryRequiringSynchronization GetCategoriesRequiringSynchronization()
        {
            // Both categories are combined as flags.
            return ECategoryRequiringSynchronization.AccessPassport | ECategoryRequiringSynchronization.SimpleIdentifiers;
        }
    }
}
