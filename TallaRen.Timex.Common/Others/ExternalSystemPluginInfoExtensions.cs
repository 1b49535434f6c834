using TallaRen.Timex.SDK;
using TallaRen.Timex.Shared.XPO.ExternalSystems;

namespace TallaRen.Timex.Common.Others
{
    public static class ExternalSystemPluginInfoExtensions
    {
        /// <summary>
        /// Whether the plugin is one of the product's own device plugins (PluginsTypeId.TimexIds), whose root
        /// element stands for a device of the product (its ElementId is the device's Oid).
        /// </summary>
        public static bool IsTimexDevicePlugin(this ExternalSystemPluginInfoXPO pluginInfo)
        {
            return PluginsTypeId.TimexIds.Contains(pluginInfo.PluginTypeIdentifier);
        }
    }
}
