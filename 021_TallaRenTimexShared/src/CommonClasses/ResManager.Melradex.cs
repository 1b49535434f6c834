namespace TallaRen.Timex.Shared.CommonClasses
{
    /// <summary>
    /// The texts of the Melradex controller plugin (011).
    /// </summary>
    public partial class ResManager
    {
        public static string ExitButton => GetString(nameof(ExitButton));

        public static string DoorSensor => GetString(nameof(DoorSensor));

        public static string Input => GetString(nameof(Input));

        public static string Lock => GetString(nameof(Lock));

        public static string Output => GetString(nameof(Output));

        public static string Reader => GetString(nameof(Reader));

        public static string RegistrationPoint => GetString(nameof(RegistrationPoint));

        public static string NotRelevantBootloaderVersion => GetString(nameof(NotRelevantBootloaderVersion));

        public static string FirmwareUpdateFail => GetString(nameof(FirmwareUpdateFail));

        public static string DuplicatedNumbersDetected => GetString(nameof(DuplicatedNumbersDetected));

        public static string ValueCantBeEmpty => GetString(nameof(ValueCantBeEmpty));

        public static string HardwareAddress => GetString(nameof(HardwareAddress));

        public static string IP => GetString(nameof(IP));

        public static string Port => GetString(nameof(Port));

        public static string KluchSvyazi => GetString(nameof(KluchSvyazi));

        public static string InvalidPort => GetString(nameof(InvalidPort));
    }
}
