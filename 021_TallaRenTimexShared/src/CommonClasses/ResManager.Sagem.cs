namespace TallaRen.Timex.Shared.CommonClasses
{
    public partial class ResManager
    {
        public static string ShouldMove => GetString(nameof(ShouldMove));

        public static string Finger => GetString(nameof(Finger));

        public static string Up => GetString(nameof(Up));

        public static string Down => GetString(nameof(Down));

        public static string Left => GetString(nameof(Left));

        public static string Rigth => GetString(nameof(Rigth));

        public static string ScanPrijmiteSilnee => GetString(nameof(ScanPrijmiteSilnee));

        public static string ShouldRemove => GetString(nameof(ShouldRemove));

        public static string Success => GetString(nameof(Success));
    }
}
