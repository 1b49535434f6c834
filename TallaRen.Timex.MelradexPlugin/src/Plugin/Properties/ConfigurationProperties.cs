/*
 * Pairs a MelradexComposite with one of four layout kinds in EConfigType; both are auto-properties
 * with no change notification or JSON attribute.
 */
using TallaRen.Timex.MelradexPlugin.ConfigurationBuilder;

namespace TallaRen.Timex.MelradexPlugin.Plugin.Properties
{
    internal sealed class ConfigurationProperties 
    {
        public MelradexComposite Composite { get; set; }

        public EConfigType ConfigType { get; set; }

        public enum EConfigType
        {
            OneDoor,
            TwoDoor,
            FourDoor,
            Custom,
        }
    }
}
