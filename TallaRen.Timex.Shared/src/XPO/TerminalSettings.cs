namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// What a Wiegand frame carries: the card number or the user's PIN. Terminals keep the number.
    /// </summary>
    public enum TerminalWiegandDataType
    {
        CardNumber = 0,
        Pin = 1
    }

    /// <summary>
    /// The Wiegand output formats of a terminal; the number is the terminal's own index of it.
    /// </summary>
    public enum TerminalWiegandOutputFormat
    {
        Wiegand26 = 0,
        Wiegand34 = 1,
        Wiegand26a = 2,
        Wiegand34a = 3
    }

    /// <summary>
    /// How strictly a terminal matches a fingerprint.
    /// </summary>
    public enum TerminalThreshold
    {
        Low = 0,
        Normal = 1,
        High = 2
    }

    /// <summary>
    /// Serial link speeds, in bits per second.
    /// </summary>
    public enum BaudRate
    {
        Rate9600 = 9600,
        Rate19200 = 19200,
        Rate38400 = 38400,
        Rate57600 = 57600,
        Rate115200 = 115200
    }

    /// <summary>
    /// A device model as the settings name its capabilities (see IDeviceInfo).
    /// </summary>
    public class DeviceInfo
    {
        public bool TsEthernetIpAddress { get; set; }

        public bool TsRs232Rs485DeviceAddress { get; set; }
    }
}
