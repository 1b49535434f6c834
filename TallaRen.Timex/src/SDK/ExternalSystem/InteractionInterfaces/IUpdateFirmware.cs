using System.Collections.Generic;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;

namespace TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces
{
    /// <summary>
    /// A device whose firmware can be replaced.
    /// </summary>
    public interface IUpdateFirmware
    {
        /// <summary>
        /// The device model the firmware files are for.
        /// </summary>
        string GetFirmwareId();

        void UpdateFirmware(IElementContainer elementContainer, DeviceFirmwareInfo firmware, ILifetimeInfo lifetimeInfo);

        bool CheckFirmware(IElementContainer elementContainer, DeviceFirmwareInfo firmware);

        List<DeviceFirmwareInfo> GetDefaultFirmwares(IElementContainer elementContainer);
    }
}
