/*
 * Video system plugin contract: connection properties and a connection test, string settings, and
 * lookup of its cameras as ICameraPlugin, either all at once or by id.
 */
using System.Collections.Generic;

namespace TallaRen.Timex.SDK.Interfaces
{
    public interface IVideoPlugin
    {
        object GetProperties();

        object GetConnectionProperties();
        void TestConnect();

        IEnumerable<ICameraPlugin> GetAllCameras();
        ICameraPlugin GetCamera(string id);

        void SetSettings(string pluginSettings);
        string GetSettings();
    }
}
