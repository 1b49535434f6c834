/*
 * A fingerprint template that adds an algorithm version, which plays no part in equality.
 */
namespace TallaRen.Timex.PullZKPlugin.Sdk.TemplateComparer
{
    using Newtonsoft.Json;
    using TallaRen.Timex.Shared.XPO;

    [JsonObject]
    internal sealed class FingerPrint : Template
    {
        public FingerPrintType AlgoVersion { get; set; }
    }
}
