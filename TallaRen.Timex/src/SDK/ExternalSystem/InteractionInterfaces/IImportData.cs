using TallaRen.Timex.SDK.ExternalSystem.UI;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;

namespace TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces
{
    /// <summary>
    /// An element that imports people and other data from its system; the settings come from its
    /// own import control.
    /// </summary>
    public interface IImportData
    {
        void ImportData(IElementContainer elementContainer, string settings, ILifetimeInfo lifetimeInfo);

        SettingsControl GetSettingsControl();
    }
}
