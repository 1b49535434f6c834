/*
 * Pairs a PullZKComposite with a flag that marks the configuration as Standart or Custom.
 */
using TallaRen.Timex.PullZKPlugin.ConfigurationBuilder;

namespace TallaRen.Timex.PullZKPlugin.Plugin.Properties
{
    internal sealed class PullZKConfigurationProperties
    {
        public enum EConfigType
        {
            Standart,
            Custom
        }

        public PullZKComposite Composite { get; set; }
        public EConfigType ConfigType { get; set; }
    }
}
