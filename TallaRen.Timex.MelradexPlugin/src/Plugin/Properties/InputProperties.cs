using Newtonsoft.Json;
using TallaRen.GalvoLor.Data;

namespace TallaRen.Timex.MelradexPlugin.Plugin.Properties
{
    /// <summary>
    /// Settings of an input (input, exit button or door sensor): the debounce in milliseconds and the
    /// line levels of the controller's input, as InputElement hands them on.
    /// </summary>
    [JsonObject]
    internal sealed class InputProperties : NumberProperties
    {
        public int Debounce { get; set; }

        public ushort EventMaxLevel { get; set; }

        public ushort EventMinLevel { get; set; }

        public ushort NormalMaxLevel { get; set; }

        public ushort NormalMinLevel { get; set; }

        public ushort UncontrolLevel { get; set; }

        public bool IsControl { get; set; }

        public Input.EPolarityType ContactType { get; set; }
    }
}
