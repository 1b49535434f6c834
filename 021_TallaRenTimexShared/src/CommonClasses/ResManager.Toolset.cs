namespace TallaRen.Timex.Shared.CommonClasses
{
    /// <summary>
    /// The texts of the database toolset and its patch (015, 017).
    /// </summary>
    public partial class ResManager
    {
        public static string OperationIsDone => GetString(nameof(OperationIsDone));

        public static string TSVProcesseVipolneniaVozniklaOshibka => GetString(nameof(TSVProcesseVipolneniaVozniklaOshibka));
    }
}
