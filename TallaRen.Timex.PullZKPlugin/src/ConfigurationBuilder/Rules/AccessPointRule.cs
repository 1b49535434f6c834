/*
 * Caps how many children of each type a single access point may hold, counting its existing
 * children of that type against a per-type maximum.
 */
using TallaRen.Timex.SDK.ExternalSystem;

using System;
using System.Linq;

namespace TallaRen.Timex.PullZKPlugin.ConfigurationBuilder.Rules
{
    internal class AccessPointRule : IRule
    {
        public EType NodeType => EType.AccessPoint;

        public bool CanAddToChild(EType type, PullZKComposite currentComposite)
        { return true; }

        public bool CanAddToSelf(EType type, PullZKComposite currentComposite,ElementsPool pool)
        {
            var maxCount = GetMaxCount(type, pool);
            return maxCount > 0 && currentComposite.Children.Count(item => item.Type == type) < maxCount;
        }

        /// <summary>
        /// Lock allows one. A door sensor or exit button allows one only if the device has any.
        /// Readers use the per-access-point limit. Any other type gets -1, which CanAddToSelf
        /// rejects just as it rejects 0.
        /// </summary>
        private static int GetMaxCount(EType type, ElementsPool pool)
        {
            switch (type)
            {
                case EType.Lock:
                    return 1;
                case EType.DoorSensor:
                    return pool.DeviceInfo.FMaxDoorSensors > 0 ? 1 : 0;
                case EType.ExitButton:
                    return pool.DeviceInfo.FMaxExitButtons > 0 ? 1 : 0;
                case EType.Reader:
                    return pool.DeviceInfo.FMaxReadersInAccessPoint;
                default:
                    return -1;
            }
        }
    }
}
