/*
 * A vein template with a terminal index that equality and hashing ignore.
 */
namespace TallaRen.Timex.PullZKPlugin.Sdk.TemplateComparer
{
    using Newtonsoft.Json;

    [JsonObject]
    internal sealed class VeinTemplate : Template
    {
        public int TerminalIndex { get; set; }
    }
}
