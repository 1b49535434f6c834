/*
 * Builds the plugin's element tree and keeps its connection settings. The constructor creates one
 * proxy over a ConnectionProperties object, and FillElements gives that proxy to a DvrElement or
 * CameraElement for each container. The settings methods write and read that same object as JSON.
 * Start, stop and dispose have nothing to do, since the proxy makes a new web client for every
 * request.
 */
using System;
using System.Linq;
using TallaRen.ArmoGet.ArmoLib.LinqEx;
using TallaRen.SmartStationPlugin.Common;
using TallaRen.SmartStationPlugin.Elements;
using TallaRen.SmartStationPlugin.Settings;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.Attributes;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using TallaRen.Timex.SDK.ExternalSystem.UI;
using Newtonsoft.Json;

namespace TallaRen.SmartStationPlugin
{
    /// <summary>
    /// Plugin entry point for the SmartStation video recorder: the recorder is the root element
    /// (ExternalVideoSystem), its cameras the elements below it (ExternalVideoSrc). All elements
    /// share one proxy over the connection settings.
    /// </summary>
    [ExternalSystemPlugin(DeviceName, EGroup.DeviceGroup, "6b3f6f2e-93c4-4c1e-8f57-0d1a2c7e5b94")]
    internal sealed class SmartStationPlugin : IPlugin
    {
        public const string DeviceName = "SmartStation";
        /// <summary>
        /// The proxy keeps this very object, so PopulateObject in SetConnectionSettings changes the
        /// host and ports the proxy uses without building a new proxy.
        /// </summary>
        private readonly ConnectionProperties connectionProperties = new ConnectionProperties();
        private readonly SmartStationXmlProxy proxy;

        public SmartStationPlugin()
        {
            proxy = new SmartStationXmlProxy(connectionProperties);
        }

        public void Dispose()
        {
        }

        public void OnStart(IElementContainer root)
        {
        }

        public void OnStop(IElementContainer root)
        {
        }

        public void SetTimeZone(TimeZoneInfo timeZone)
        {
        }

        public void FillElements(IElementContainer root)
        {
            root.SelfWithChildren().ForEach(item =>
            {
                switch (item.Type)
                {
                    case EType.ExternalVideoSystem: item.Element = new DvrElement(item.ElementId, item.Name, proxy); break;
                    case EType.ExternalVideoSrc: item.Element = new CameraElement(item.ElementId, item.Name, proxy); break;
                    // Any other container type throws, after the containers before it have already
                    // got their elements.
                    default: throw new ArgumentException();
                }
                // Stored settings go to the element only after it is assigned, because
                // item.Element is what receives them.
                item.Settings.IfNotNull(settings => item.Element.SetSettings(settings));
            });
        }

        public SettingsControl GetConnectionSettingsControl(EAppearanceType type)
        {
            return null;
        }

        public SettingsControl GetSettingsControl(EType type)
        {
            return null;
        }

        public void SetConnectionSettings(string settings)
        {
            JsonConvert.PopulateObject(settings, connectionProperties);
        }

        public string GetConnectionSettings()
        {
            return JsonConvert.SerializeObject(connectionProperties);
        }

        public void TestConnection(ICanceler canceler)
        {
            // Logs in and straight out again; a failed login or logout throws out of this method.
            using (proxy.CreateConnection())
            {
            }
        }

        /// <summary>
        /// The recorder takes no configuration from Timex.
        /// </summary>
        public void SynchronizeConfiguration(IElementContainer root, ILifetimeInfo lifetimeInfo)
        {
        }

        /// <summary>
        /// Relies on FillElements having put a DvrElement on the root container; otherwise the cast
        /// throws.
        /// </summary>
        public void ReadConfiguration(IElementContainer root, ILifetimeInfo lifetimeInfo)
        {
            ((DvrElement)root.Element).ReadConfiguration(root);
        }

        public void FinalizePlugin(IElementContainer root)
        {
        }

        public ECategoryRequiringSynchronization GetCategoriesRequiringSynchronization()
        {
            return ECategoryRequiringSynchronization.None;
        }
    }
}
