using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.Shared.XPO.ExternalSystems;
using TallaRen.Timex.Shared.XPO.Operation;
using TallaRen.Timex.Shared.XPO.Source.Devices;

namespace TallaRen.Timex.Common.Others
{
    public static class GlobalLinksExtensions
    {
        /// <summary>
        /// The devices that carry out operations of the type.
        /// </summary>
        public static IEnumerable<Device1XPO> GetDevicesSupportedOperation(this IEnumerable<Device1XPO> devices, OperationTypeXPO.ETypes type)
        {
            return devices.Where(item => item.IsSupportOperation(type));
        }

        /// <summary>
        /// The terminals an operation of the type is queued for: each device of the list that carries it out,
        /// once.
        /// </summary>
        public static List<Device1XPO> GetTerminalsForOperation(this List<Device1XPO> devices, OperationTypeXPO.ETypes type)
        {
            return devices.Distinct().GetDevicesSupportedOperation(type).ToList();
        }

        /// <summary>
        /// Whether the plugin is the product's own device plugin ("Device" of the device group), whose objects get
        /// device operations rather than external system ones.
        /// </summary>
        public static bool IsInternalPlugin(this ExternalSystemPluginInfoXPO pluginInfo)
        {
            return pluginInfo.Name == "Device" && pluginInfo.ExternalSystemGroup == EGroup.DeviceGroup;
        }

        /// <summary>
        /// Schedules the action; an exception it throws goes to onError instead of the scheduler's thread.
        /// </summary>
        public static IDisposable Schedule(this IScheduler scheduler, Action action, Action<Exception> onError)
        {
            return scheduler.Schedule(() =>
            {
                try
                {
                    action();
                }
                catch (Exception exception)
                {
                    onError(exception);
                }
            });
        }
    }
}
