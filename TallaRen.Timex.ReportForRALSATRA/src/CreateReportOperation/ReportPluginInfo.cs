using Newtonsoft.Json;

namespace TallaRen.Timex.ReportForRALSATRA.CreateReportOperation
{
    /// <summary>
    /// The report plugin that a CreateReport operation runs, kept in its settings. The settings compare it with
    /// object.Equals and read no member of it.
    /// </summary>
    [JsonObject]
    public sealed class ReportPluginInfo
    {
    }
}
