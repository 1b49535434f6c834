namespace TallaRen.Timex.SDK.ExternalSystem
{
    /// <summary>
    /// A firmware image for a device model, as the host hands it to a plugin's UpdateFirmware.
    /// </summary>
    public class DeviceFirmwareInfo
    {
        public string DeviceModel { get; set; }

        public string Version { get; set; }

        /// <summary>
        /// The file the image was read from; FirmwareData holds its bytes once loaded.
        /// </summary>
        public string FileName { get; set; }

        public byte[] FirmwareData { get; set; }
    }
}
