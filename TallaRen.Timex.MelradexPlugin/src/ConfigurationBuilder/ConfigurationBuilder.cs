/*
 * Builds the default element tree for a connected panel: a root panel element and, for each door
 * of the chosen layout, an access point with a lock, one or two readers, an exit button and a door
 * sensor. The layout picked in the constructor supplies the per-door numbers, and
 * BuildConfiguration walks the doors in order. Each element is attached to its parent as it is
 * created, and attaching a numbered child writes its number into the parent's JSON settings.
 */
using System;
using System.Linq;
using TallaRen.ArmoGet.ArmoLib;
using TallaRen.ArmoGet.ArmoLib.LinqEx;
using TallaRen.GalvoLor.Communication;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.Convertors;
using TallaRen.Timex.MelradexPlugin.Common;
using TallaRen.Timex.MelradexPlugin.Plugin.Properties;
using static TallaRen.Timex.MelradexPlugin.Plugin.Properties.ConfigurationProperties;
using Newtonsoft.Json;

namespace TallaRen.Timex.MelradexPlugin.ConfigurationBuilder
{
    /// <summary>
    /// Конфигурация подключенного контроллера
    /// </summary>
    internal sealed class ConfigurationBuilder
    {
        /// <summary>
        /// Layout whose arrays are indexed by door number; it stays fixed for the life of the
        /// builder.
        /// </summary>
        private readonly IConfiguration configuration;
        private readonly ConnectionProperties connectionProp;

        /// <summary>
        /// Конструктор устройства. Присваивает соответствующую конфигурацию.
        /// </summary>
        /// <param name="configType">Максимально возможная конфигурация у подключённого контроллера</param>
        /// <param name="connectionProperties">Настройки подключения к устройству</param>
        public ConfigurationBuilder(EConfigType configType, ConnectionProperties connectionProperties)
        {
            connectionProp = connectionProperties;
            configuration = GetConfigurateByType(configType);
        }

        /// <summary>
        /// Only the one-, two- and four-door layouts are handled; any other value throws, so the
        /// builder cannot be constructed for it.
        /// </summary>
        private static IConfiguration GetConfigurateByType(EConfigType configType)
        {
            switch (configType)
            {
                case EConfigType.OneDoor:
                    return new OneDoorConfiguration();
                case EConfigType.TwoDoor:
                    return new TwoDoorsConfiguration();
                case EConfigType.FourDoor:
                    return new FourDoorsConfiguration();
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        public MelradexComposite BuildConfiguration()
        {
            var rootDevice = CreateDeviceElement(connectionProp);

            // Door index i becomes output number i and takes entry i of every layout array, so
            // each array needs at least DoorCount entries; with two doors, door 1 gets readers 2
            // and 3, exit button 2 and sensor 3.
            Enumerable.Range(0, configuration.DoorCount).ForEach(
                outputNumber => CreateDefaultAccessPoint((byte)outputNumber, configuration.Reader1[outputNumber],
                    configuration.Reader2[outputNumber], configuration.InputExitButton[outputNumber], configuration.InputSensor[outputNumber], rootDevice));
            return rootDevice;
        }

        private static void CreateDefaultAccessPoint(byte output, byte reader1, byte reader2, byte exitButton, byte doorSensor, MelradexComposite device)
        {
            // Exit button and sensor numbers are set before serialization so the access point
            // settings already match the children added below.
            var accessPointProp = DefaultProperties.GetDefaultAccessPointProperties(output);
            accessPointProp.ExitButton = exitButton;
            accessPointProp.DoorSensor = doorSensor;

            // Also creates a lock numbered like the output; attaching it sets the access point
            // number to the value it already holds, so the setter returns early.
            var accessPoint = CreateAccessPoint(output, device, accessPointProp);

            CreateReader(reader1, accessPoint);

            // A second-reader value of 255 means no second reader is created for this door.
            if (reader2 != 255)
                CreateReader(reader2, accessPoint);

            CreateExitButton(exitButton, accessPoint);
            CreateDoorSensor(doorSensor, accessPoint);
        }

        private static MelradexComposite CreateDeviceElement(ConnectionProperties connectionProp)
        {
            var settings = JsonConvert.SerializeObject(DefaultProperties.GetDeviceProperties(connectionProp));

            // The root is the only element built without a number, and it gets its ElementId here
            // because the three-argument constructor does not set one.
            return new MelradexComposite("ST-NC441", EType.AccessControlPanel, settings)
            {
                ElementId = Guid.NewGuid().ToString()
            };
        }

        /// <summary>
        /// A null parent or one that is not an access point throws ArgumentException; attaching the
        /// button stores its number as the access point's ExitButton.
        /// </summary>
        public static MelradexComposite CreateExitButton(byte number, MelradexComposite accessPoint, InputProperties properties = null)
        {
            if (accessPoint == null || accessPoint.Type != EType.AccessPoint)
                throw new ArgumentException(nameof(accessPoint));

            return
                new MelradexComposite(GenerateName(ResManager.ExitButton, accessPoint), EType.ExitButton, number,
                    JsonConvert.SerializeObject(properties ?? DefaultProperties.GetDefaultInputProperties(number)), accessPoint);
        }

        public static MelradexComposite CreateDoorSensor(byte number, MelradexComposite accessPoint, InputProperties properties = null)
        {
            if (accessPoint == null || accessPoint.Type != EType.AccessPoint)
                throw new ArgumentException(nameof(accessPoint));

            return
                new MelradexComposite(GenerateName(ResManager.DoorSensor, accessPoint), EType.DoorSensor, number,
                    JsonConvert.SerializeObject(properties ?? DefaultProperties.GetDefaultInputProperties(number)), accessPoint);
        }

        /// <summary>
        /// Inputs hang directly under the panel; their type does not update parent settings, so the
        /// panel's JSON is unchanged.
        /// </summary>
        public static MelradexComposite CreateInput(byte number, MelradexComposite device, InputProperties properties = null)
        {
            if (device == null || device.Type != EType.AccessControlPanel)
                throw new ArgumentException(nameof(device));

            return
                new MelradexComposite(GenerateName(ResManager.Input, device), EType.Input, number,
                    JsonConvert.SerializeObject(properties ?? DefaultProperties.GetDefaultInputProperties(number)), device);

            }

        /// <summary>
        /// Defaults are used when properties is null, and the lock is added right away, so each
        /// access point built here starts with one lock.
        /// </summary>
        public static MelradexComposite CreateAccessPoint(byte outputNum, MelradexComposite device, AccessPointProperties properties = null)
        {
            if (device == null || device.Type != EType.AccessControlPanel)
                throw new ArgumentException(nameof(device));

            // Создаем новый элемент точки доступа с заданными параметрами
            var newElement =
                new MelradexComposite(GenerateName(ResManager.PunktDostupa, device), EType.AccessPoint, outputNum,
                    JsonConvert.SerializeObject(properties ?? DefaultProperties.GetDefaultAccessPointProperties(outputNum)), device);

            CreateLock(outputNum, newElement);

            return newElement;
        }

        private static void CreateLock(byte number, MelradexComposite parent)
        {
            if (parent == null || parent.Type != EType.AccessPoint)
                throw new ArgumentException(nameof(parent));

            parent.AddChild(new MelradexComposite(GenerateName(ResManager.Lock, parent), EType.Lock, number,
                JsonConvert.SerializeObject(new NumberProperties {Number = number})));
        }

        public static MelradexComposite CreateOutput(byte number, MelradexComposite parent)
        {
            if (parent == null || parent.Type != EType.AccessControlPanel)
                throw new ArgumentException(nameof(parent));

            // Do attaches the new output to the panel and returns it.
            return
            (new MelradexComposite(GenerateName(ResManager.Output, parent), EType.Output, number,
                JsonConvert.SerializeObject(new OutputProperties {Number = number}))).Do(item => parent.AddChild(item));
        }

        /// <summary>
        /// Attaching the reader fills the access point's Reader1 if it is empty, otherwise Reader2;
        /// a registration point with the same number is then added below it.
        /// </summary>
        public static MelradexComposite CreateReader(byte number, MelradexComposite accessPoint)
        {
            if (accessPoint == null || accessPoint.Type != EType.AccessPoint)
                throw new ArgumentException(nameof(accessPoint));

            var readerProp = DefaultProperties.GetDefaultReaderProperties(number);
            var newReader = new MelradexComposite(GenerateName(ResManager.Reader, accessPoint), EType.Reader, number,
                JsonConvert.SerializeObject(readerProp), accessPoint);
            CreateRegistrationPoint(number, newReader);
            return newReader;
        }

        public static MelradexComposite CreateRegistrationPoint(byte number, MelradexComposite reader)
        {
            if (reader == null || reader.Type != EType.Reader)
                throw new ArgumentException(nameof(reader));

            // The registration point keeps the plain resource name, so several in one tree can
            // share a name.
            return
            (new MelradexComposite(ResManager.RegistrationPoint, EType.RegistrationPoint
                , number, JsonConvert.SerializeObject(DefaultProperties.GetDefaultRegistrationPointProperties()))).Do(
                    item => reader.AddChild(item));
        }

        /// <summary>
        /// Collects the root and all its descendants, then asks for a name starting with prefix
        /// that none of them has yet, so names are unique across the whole tree and not just among
        /// siblings.
        /// </summary>
        private static string GenerateName(string prefix, MelradexComposite parent)
        {
            return EnumerableEx.Return(parent.Root).Expand(item => item.Children.Cast<MelradexComposite>())
                .GenerateNewUniqueName(item => item.Name, prefix, false);
        }
    }
}
