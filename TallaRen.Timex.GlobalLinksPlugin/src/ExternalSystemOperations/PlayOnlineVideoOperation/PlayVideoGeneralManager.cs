/*
 * Registers the online-video operation as a MEF export of IFactory<IOperation>. It offers the
 * single type name "PlayOnlineVideo", together with its UI provider and its service provider.
 */
using TallaRen.Timex.GlobalLinksPlugin.ExternalSystemOperations.PlayOnlineVideoOperation.Service;
using TallaRen.Timex.GlobalLinksPlugin.ExternalSystemOperations.PlayOnlineVideoOperation.UI;
using TallaRen.Timex.SDK.GlobalLink;
using TallaRen.Timex.SDK.GlobalLink.Service;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace TallaRen.Timex.GlobalLinksPlugin.ExternalSystemOperations.PlayOnlineVideoOperation
{
    [Export(typeof(IFactory<IOperation>))]
    internal sealed class PlayVideoGeneralManager : IFactory<IOperation>
    {
        /// <summary>
        /// The only name GetTypes reports; it is internal, so other classes in the assembly can
        /// refer to it.
        /// </summary>
        internal const string PlayVideo = "PlayOnlineVideo";

        public IEnumerable<string> GetTypes()
        {
            return new List<string> {PlayVideo};
        }

        public IPluginProvider<SDK.GlobalLink.UI.IPlugin> GetUIProvider()
        {
            // Each call returns a new provider instance; neither provider is cached here.
            return new PlayVideoUIManager();
        }

        public IPluginManager<IOperation> GetServiceProvider()
        {
            return new PlayVideoServiceManager();
        }
    }
}
