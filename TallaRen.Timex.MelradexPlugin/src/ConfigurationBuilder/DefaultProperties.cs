/*
 * Builds the starting property sets for a device and for its access points, readers, registration
 * points and inputs. Each call returns a new object, so callers can change it without affecting
 * later defaults. Numbered elements take the number they are given, and every other value is
 * fixed.
 */
using TallaRen.GalvoLor.Communication;
using TallaRen.GalvoLor.Data;
using TallaRen.Timex.MelradexPlugin.Plugin.Properties;

namespace TallaRen.Timex.MelradexPlugin.ConfigurationBuilder
{
    internal static class DefaultProperties
    {
        /// <summary>
        /// Connection values come from the caller; the status push interval is always 3.
        /// </summary>
        public static DeviceProperties GetDeviceProperties(ConnectionProperties connectionProp)
        {
            return new DeviceProperties
            {
                Ip = connectionProp.Ip,
                Port = connectionProp.Port,
                Password = connectionProp.Password,
                PushStatusInterval = 3
            };
        }

        public static AccessPointProperties GetDefaultAccessPointProperties(byte number)
        {
            // Unlock time starts at 5; the units are those of the device SDK.
            return new AccessPointProperties
            {
                Number = number,
                UnlockTime = 5
            };
        }

        public static ReaderProperties GetDefaultReaderProperties(byte number)
        {
            // Only the number changes between calls; every reader starts with a PIN timeout of 10.
            return new ReaderProperties
            {
                Number = number,
                TimeoutPin = 10
            };
        }

        public static RegistrationPointProperties GetDefaultRegistrationPointProperties()
        {
            // No number is taken here. Worktime is counted by the access-granted enter event by
            // default.
            return new RegistrationPointProperties { CountWorktimeEventBy = CountWorktimeEventBy.AccessGrantedEnterOkEvent };
        }

        public static InputProperties GetDefaultInputProperties(byte number)
        {
            // Inputs start with the level thresholds that Input defines for a 1 kOhm line, a
            // debounce of 66 and control switched off.
            return new InputProperties
            {
                Number = number,
                Debounce = 66,
                EventMaxLevel = Input.EventMaxLevelOn1kOhm,
                EventMinLevel = Input.EventMinLevelOn1kOhm,
                NormalMaxLevel = Input.NormalMaxLevelOn1kOhm,
                NormalMinLevel = Input.NormalMinLevelOn1kOhm,
                UncontrolLevel = Input.DefaultUncontrolLevel,
                IsControl = false
            };
        }
    }
}
