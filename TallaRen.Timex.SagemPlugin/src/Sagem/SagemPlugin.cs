using System;
using System.Linq;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.SagemPlugin.Sagem.Elements;
using TallaRen.Timex.SagemPlugin.Sagem.Properties;
using TallaRen.Timex.SagemPlugin.Sdk;
using TallaRen.Timex.SagemPlugin.Sdk.DataTypes;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.Attributes;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using TallaRen.Timex.SDK.ExternalSystem.UI;
using EDayType = TallaRen.Timex.SDKService.SDKClasses.EDayType;
using Newtonsoft.Json;

namespace TallaRen.Timex.SagemPlugin.Sagem
{
    /// <summary>
    /// Plugin entry point for a Sagem terminal: the terminal is the root element (Device), its reader
    /// (Reader) has the terminal's T&amp;A keys as registration points (RegPoint). The connection
    /// settings give the terminal's address; all elements share one driver proxy. Synchronizing the
    /// configuration uploads the employees with their cards and fingerprints, the time zones, the
    /// terminal's settings and its clock.
    /// </summary>
    [ExternalSystemPlugin(PluginName, EGroup.DeviceGroup, "7aa39963-80b0-4026-b621-dedc99372af3")]
    internal sealed class SagemPlugin : IPlugin
    {
        public const string PluginName = "Sagem";
        private readonly ConnectionProperties connectionProperties = new ConnectionProperties();
        private TimeZoneInfo timeZone = TimeZoneInfo.Local;
        private ISagemSdk sdk;

        private ISagemSdk Sdk => sdk ?? (sdk = new SagemSdkProxy(connectionProperties.Ip, connectionProperties.Port));

        public void Dispose()
        {
            sdk?.Dispose();
        }

        public void OnStart(IElementContainer root)
        {
            (root.Element as DeviceElement)?.SetRealtimeId($"{root.Id}.LastEventCheck");
        }

        public void OnStop(IElementContainer root)
        {
        }

        public void SetTimeZone(TimeZoneInfo timeZone)
        {
            this.timeZone = timeZone;
        }

        /// <summary>
        /// Makes the elements from the leaves up, since each takes the elements of its children.
        /// </summary>
        public void FillElements(IElementContainer root)
        {
            foreach (var item in root.SelfWithChildren().Reverse())
            {
                switch (item.Type)
                {
                    case EType.Device: item.Element = new DeviceElement(item.ElementId, item.Name, item.ServiceSettings, item.Children, () => Sdk); break;
                    case EType.Reader: item.Element = new ReaderElement(item.ElementId, item.Name, item.Children); break;
                    case EType.RegPoint: item.Element = new RegistrationPoint(item.ElementId, item.Name); break;
                    default: throw new ArgumentException($"A Sagem terminal has no element of type {item.Type}.");
                }
                if (item.Settings != null) item.Element.SetSettings(item.Settings);
            }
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
            sdk?.Dispose();
            sdk = null;
        }

        public string GetConnectionSettings()
        {
            return JsonConvert.SerializeObject(connectionProperties);
        }

        public void TestConnection(ICanceler canceler)
        {
            Sdk.TestConnect();
        }

        public void SynchronizeConfiguration(IElementContainer root, ILifetimeInfo lifetimeInfo)
        {
            using (var uow = new TimexUnitOfWork())
            {
                var users = uow.ControllerEmployees.Collection.Where(item => item.Pin != 0).Select(item => new User
                {
                    Id = item.Pin,
                    Name = item.LastName,
                    FirstName = item.Name,
                    PinCode = item.Password,
                    CardSn = item.CardNumber == 0 ? null : item.CardNumber.ToString(),
                    ExpiryDate = item.CardValidEndDate,
                    BioData1 = Fingerprint.DeserializeFingerprint(item.SagemProps?.FirstFingerWablon),
                    BioData2 = Fingerprint.DeserializeFingerprint(item.SagemProps?.SecondFingerWablon)
                }).ToList();
                var timeZones = uow.ControllerTimexTimeZones.Collection.Select(item => new Sdk.DataTypes.TimeZone
                {
                    Id = item.Oid,
                    Name = item.Name,
                    Intervals = item.Intervals.Where(day => day.DayType != EDayType.Holiday && day.Start.HasValue && day.End.HasValue)
                        .Select(day => Tuple.Create((DayOfWeek)day.DayType, TimeSpan.FromMilliseconds(day.Start.Value), TimeSpan.FromMilliseconds(day.End.Value))).ToList()
                }).ToList();
                Sdk.ClearAll();
                Sdk.UploadTimeZones(timeZones);
                Sdk.UploadUsers(users);
            }
            // The T&A modes the terminal has decide which keys it offers, so the keys are read again
            // when the modes changed.
            var device = (DeviceElement)root.Element;
            device.UploadSettings(Sdk);
            device.ReadChildrenIfNeed();
            Sdk.SyncDataTime(DateTime.UtcNow, timeZone);
        }

        public void ReadConfiguration(IElementContainer root, ILifetimeInfo lifetimeInfo)
        {
            ((DeviceElement)root.Element).ReadChildrenIfNeed();
        }

        public void FinalizePlugin(IElementContainer root)
        {
        }

        /// <summary>
        /// The terminal keeps the employees' cards, pin codes and fingerprints.
        /// </summary>
        public ECategoryRequiringSynchronization GetCategoriesRequiringSynchronization()
        {
            return ECategoryRequiringSynchronization.SimpleIdentifiers | ECategoryRequiringSynchronization.ExtendedIdentifiers;
        }
    }
}
