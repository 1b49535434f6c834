namespace TallaRen.Timex.GlobalLinksPlugin.OverstayTrigger
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.IO;
    using TallaRen.Timex.GlobalLinksPlugin.OverstayTrigger.Service;
    using TallaRen.Timex.GlobalLinksPlugin.OverstayTrigger.UI;
    using TallaRen.Timex.SDK.GlobalLink;
    using TallaRen.Timex.SDK.GlobalLink.Service;
    using TallaRen.Timex.SDK.GlobalLink.UI;

    /// <summary>
    /// MEF export of the "Overstay" trigger: fires for an employee who stays in an area longer than the rule
    /// allows.
    /// </summary>
    [Export(typeof(IFactory<Trigger>))]
    public sealed class OverstayGeneralManager : IFactory<Trigger>
    {
        /// <summary>
        /// A stay longer than this is taken for a missed exit and never fires.
        /// </summary>
        internal static readonly TimeSpan MaxOverstayLimit = TimeSpan.FromDays(1);

        /// <summary>
        /// The folder of the store that remembers which entries have fired, beside the product's log.
        /// </summary>
        internal static string GetTriggeredInfoDBPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TallaRen", "Timex",
                "OverstayTriggered");
        }

        public IEnumerable<string> GetTypes()
        {
            return new List<string> { "Overstay" };
        }

        public IPluginProvider<IPlugin> GetUIProvider()
        {
            return new UIOverstayProvider();
        }

        public IPluginManager<Trigger> GetServiceProvider()
        {
            return new ServiceOverstayProvider();
        }
    }
}
