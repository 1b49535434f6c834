using TallaRen.Timex.SDK.ExternalSystem;


namespace TallaRen.Timex.PullZKPlugin.ConfigurationBuilder.Rules
{
    /// <summary>
    /// The panel places no limit on what its descendants accept.
    /// </summary>
    internal class AccessControlPanelRule : IRule
    {
        public EType NodeType => EType.AccessControlPanel;

        /// <summary>
        /// Always allows, so this rule never blocks an addition deeper in the tree.
        /// </summary>
        public bool CanAddToChild(EType type, PullZKComposite currentComposite)
        {
            return true;
        }

        /// <summary>
        /// The panel takes an element while the device has a free number for its type.
        /// </summary>
        public bool CanAddToSelf(EType type, PullZKComposite currentComposite, ElementsPool pool)
        {
            return pool.HasFreeNumber(type);
        }
    }
}
