namespace TallaRen.Timex.Shared.CommonClasses
{
    /// <summary>
    /// The version of the product, the version of its shared model's assembly.
    /// </summary>
    public static class VersionHelper
    {
        private static readonly System.Version Version = typeof(VersionHelper).Assembly.GetName().Version;

        /// <summary>
        /// All four parts, e.g. "17.1.4.1203".
        /// </summary>
        public static string FullVersion => Version.ToString();

        public static int Build => Version.Build;

        /// <summary>
        /// Major, minor and build, e.g. "17.1.4".
        /// </summary>
        public static string BuildVersion => Version.ToString(3);
    }
}
