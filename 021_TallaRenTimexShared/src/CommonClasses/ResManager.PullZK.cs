namespace TallaRen.Timex.Shared.CommonClasses
{
    public partial class ResManager
    {
        public static string UploadData => GetString(nameof(UploadData));

        public static string ExceededMaxLengthOfEmpPassword => GetString(nameof(ExceededMaxLengthOfEmpPassword));

        public static string DeviceMode => GetString(nameof(DeviceMode));

        public static string Nazvanie => GetString(nameof(Nazvanie));

        public static string Type => GetString(nameof(Type));

        public static string SystemInformation => GetString(nameof(SystemInformation));
    }
}
