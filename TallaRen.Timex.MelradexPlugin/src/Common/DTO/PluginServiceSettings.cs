using TallaRen.Timex.MelradexPlugin.MelradexUploader.Snapshot;

namespace TallaRen.Timex.MelradexPlugin.Common.DTO
{
    /// <summary>
    /// The controller element's own state between runs: the number of the last event collected and
    /// what was last uploaded to the controller.
    /// </summary>
    internal sealed class PluginServiceSettings
    {
        public int LastEventNumber { get; set; }

        public DataSnapshot Data { get; set; }
    }
}
