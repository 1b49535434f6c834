using System.Collections.Generic;
using TallaRen.Timex.SDK.GlobalLink.Service;

namespace TallaRen.Timex.SDK.GlobalLink
{
    /// <summary>
    /// A rule-engine plugin assembly's entry point, exported through MEF as IFactory of
    /// IOperation or of Trigger: the type names it serves, the UI side that edits their settings
    /// and the service side that runs them.
    /// </summary>
    public interface IFactory<T>
    {
        IEnumerable<string> GetTypes();

        IPluginProvider<UI.IPlugin> GetUIProvider();

        IPluginManager<T> GetServiceProvider();
    }
}
