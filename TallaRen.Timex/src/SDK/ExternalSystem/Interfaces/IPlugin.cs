using System;
using TallaRen.Timex.SDK.ExternalSystem.UI;

namespace TallaRen.Timex.SDK.ExternalSystem.Interfaces
{
    /// <summary>
    /// A plugin for one kind of external system. The host finds it by its MEF export and its
    /// ExternalSystemPlugin attribute, gives it the connection settings, lets it put its element
    /// objects into the containers, and then calls the elements.
    /// </summary>
    public interface IPlugin : IDisposable
    {
        void OnStart(IElementContainer root);

        void OnStop(IElementContainer root);

        void SetTimeZone(TimeZoneInfo timeZone);

        /// <summary>
        /// Puts an IElement into the Element of the root and of each container below it that
        /// the plugin knows.
        /// </summary>
        void FillElements(IElementContainer root);

        SettingsControl GetConnectionSettingsControl(EAppearanceType type);

        SettingsControl GetSettingsControl(EType type);

        void SetConnectionSettings(string settings);

        string GetConnectionSettings();

        void TestConnection(ICanceler canceler);

        void SynchronizeConfiguration(IElementContainer root, ILifetimeInfo lifetimeInfo);

        void ReadConfiguration(IElementContainer root, ILifetimeInfo lifetimeInfo);

        /// <summary>
        /// Called when the system is removed, so the plugin can clean up what it made.
        /// </summary>
        void FinalizePlugin(IElementContainer root);

        ECategoryRequiringSynchronization GetCategoriesRequiringSynchronization();
    }
}
