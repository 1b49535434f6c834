namespace TallaRen.Timex.Shared.CommonClasses
{
    /// <summary>
    /// Texts of the upload to ZK terminals.
    /// </summary>
    public partial class ResManager
    {
        public static string DownloadData => GetString(nameof(DownloadData));

        public static string Sotrudniki => GetString(nameof(Sotrudniki));

        public static string TerminalRemovingUsers => GetString(nameof(TerminalRemovingUsers));

        public static string Photos => GetString(nameof(Photos));

        public static string Export => GetString(nameof(Export));
    }
}
