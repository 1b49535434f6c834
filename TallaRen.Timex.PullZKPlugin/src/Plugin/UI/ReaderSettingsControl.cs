using TallaRen.Timex.Common.ExternalSystems;
using TallaRen.Timex.PullZKPlugin.Plugin.Properties;

namespace TallaRen.Timex.PullZKPlugin.Plugin.UI
{
    /// <summary>
    /// The settings of a door's reader: the delay between two readings and the identification
    /// mode, the rows the device supports.
    /// </summary>
    internal sealed class ReaderSettingsControl : PropertyGridSettingsControl<ReaderProperties>
    {
        public ReaderSettingsControl(IDeviceInfo deviceInfo)
            : base(new ReaderProperties(), nameof(ReaderProperties.ReadingDelay), nameof(ReaderProperties.IdentificationMode))
        {
            var setter = new DevicePropertiesSetter(this.PropertyGrid);
            setter.SetRowsVisibility(deviceInfo, typeof(ReaderProperties));
            setter.HideEmptyCategories();
        }
    }
}
