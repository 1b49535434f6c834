/*
 * Builds a tree of PullZKComposite nodes for a panel. The root keeps the connection settings as
 * JSON in AccessControlPanelProperties. Its children are sized by the limits in IDeviceInfo. Every
 * child gets the same number three times: in its display name, as its node number, and inside its
 * JSON settings. The public Create* helpers can also be called on their own to add a single node
 * under an existing parent.
 */
using System.Linq;
using Newtonsoft.Json;
using TallaRen.Timex.Common.ExternalSystems;
using TallaRen.Timex.PullZKPlugin.Plugin.Properties;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.Shared.CommonClasses;

namespace TallaRen.Timex.PullZKPlugin.ConfigurationBuilder
{
    /// <summary>
    /// Builds the elements of a configuration, each with its number on the panel in its settings.
    /// The standard configuration is the panel with each of its doors, and each door with its
    /// reader (and its registration point), exit button and door sensor of the same number.
    /// </summary>
    internal static class ConfigurationBuilder
    {
        public static PullZKComposite CreateStandartConfiguration(ConnectionProperties connectionProperties, IDeviceInfo deviceInfo)
        {
            var root = new PullZKComposite(deviceInfo.Name, EType.AccessControlPanel,
                JsonConvert.SerializeObject(new AccessControlPanelProperties(connectionProperties)));
            // Doors are numbered 1 to FPunktovDostupa. With 4 doors and FMaxReaders 2, doors 3 and
            // 4 get no reader and no registration point. A count of 0 leaves the panel with no
            // children.
            Enumerable.Range(1, deviceInfo.FPunktovDostupa).ForEach(number =>
            {
                var accessPoint = CreateAccessPoint(number, root, deviceInfo);
                if (number <= deviceInfo.FMaxReaders)
                {
                    // The registration point is created under the reader, not under the door.
                    CreateRegistrationPoint(number, CreateReader(number, accessPoint, deviceInfo.RiDefault));
                }

                // For ST_VR041EM both of these limits equal the door count, so every door gets an
                // exit button and a sensor.
                if (number <= deviceInfo.FMaxExitButtons)
                {
                    CreateExitButton(number, accessPoint);
                }

                if (number <= deviceInfo.FMaxDoorSensors)
                {
                    CreateDoorSensor(number, accessPoint);
                }
            });
            return root;
        }

        public static PullZKComposite CreateAccessPoint(int number, PullZKComposite parent, IDeviceInfo deviceInfo)
        {
            // Every access point starts with an unlock timeout of 5, and its number is stored both
            // on the node and in its settings.
            return Create(EType.AccessPoint, number, parent, new AccessPointProperties { Number = number, DoorUnlockTimeout = 5 });
        }

        public static PullZKComposite CreateReader(int number, PullZKComposite parent, EIdentificationMode identificationMode)
        {
            // The standard configuration passes deviceInfo.RiDefault here, which is Card for
            // ST_VR041EM.
            return Create(EType.Reader, number, parent, new ReaderProperties { Number = number, IdentificationMode = identificationMode });
        }

        /// <summary>
        /// These node kinds have no settings of their own, so Create stores only their number.
        /// </summary>
        public static PullZKComposite CreateRegistrationPoint(int number, PullZKComposite parent) => Create(EType.RegistrationPoint, number, parent);

        public static PullZKComposite CreateExitButton(int number, PullZKComposite parent) => Create(EType.ExitButton, number, parent);

        public static PullZKComposite CreateDoorSensor(int number, PullZKComposite parent) => Create(EType.DoorSensor, number, parent);

        public static PullZKComposite CreateInput(int number, PullZKComposite parent) => Create(EType.Input, number, parent);

        public static PullZKComposite CreateOutput(int number, PullZKComposite parent) => Create(EType.Output, number, parent);

        private static PullZKComposite Create(EType type, int number, PullZKComposite parent, PullZKChildrenProperties properties = null)
        {
            // For a Reader numbered 2, the name is ResManager's text for "Reader" followed by "
            // 2", or "Reader 2" when no text is found. Null properties become
            // PullZKChildrenProperties holding just the number.
            return new PullZKComposite($"{ResManager.GetString(type.ToString()) ?? type.ToString()} {number}", type, number,
                JsonConvert.SerializeObject(properties ?? new PullZKChildrenProperties { Number = number }), parent);
        }
    }
}
