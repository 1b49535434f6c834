/*
 * Exported through MEF as an operation factory that serves only the "ChangeAccessLevel" type,
 * returning a new UI manager and a new service manager on each call.
 */
namespace TallaRen.Timex.GlobalLinksPlugin.ChangeAccessLevelOperation {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel.Composition;
	using SDK.GlobalLink;
	using SDK.GlobalLink.Service;
	using SDK.GlobalLink.UI;

	[Export(typeof(IFactory<IOperation>))]
	public sealed class AccessLevelGeneralManager : IFactory<IOperation> {
		public IEnumerable<string> GetTypes() {
			return new List<String> { "ChangeAccessLevel" };
		}
		

		public IPluginProvider<IPlugin> GetUIProvider() {
			return new AccessLevelUIManager();
		}

		public IPluginManager<IOperation> GetServiceProvider() {
			return new AccessLevelServiceManager();
		}
	}
}
