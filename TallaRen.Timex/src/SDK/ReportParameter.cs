/*
 * Name and value pair with an untyped value, returned by IReportPlugin.GetReportParameters.
 */
namespace TallaRen.Timex.SDK
{
    public sealed class ReportParameter
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }
}
