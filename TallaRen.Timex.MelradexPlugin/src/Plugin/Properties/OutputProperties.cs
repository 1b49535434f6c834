/*
 * Holds the settings of one output: a single int impulse duration whose setter calls
 * OnPropertyChanged only when the value differs, with no range check.
 */
using Newtonsoft.Json;

namespace TallaRen.Timex.MelradexPlugin.Plugin.Properties
{
    [JsonObject]
    internal sealed class OutputProperties : NumberProperties
    { 
        private int impulseDuration;
        
        public int ImpulseDuration
        {
            get { return impulseDuration; }
            set
            {
                if (impulseDuration == value) return;
                impulseDuration = value;
                OnPropertyChanged(nameof(ImpulseDuration));
            }
        }
    }
}
