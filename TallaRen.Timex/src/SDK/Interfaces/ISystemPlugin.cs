/*
 * Integration plugin contract exposing a key, a control and string settings, with import calls for
 * companies, departments, employees (photo import chosen by a flag), posts, registration points
 * and events, and BeforeImport and AfterImport named as the steps around them.
 */
using System.Windows.Forms;

namespace TallaRen.Timex.SDK.Interfaces
{
    public interface ISystemPlugin
    {
        Control GetControl();

        string GetSettings();
        string GetIntegrationKey();

        void ImportCompanies();
        void ImportDepartments();
        void ImportEmploees(bool needImportPhoto);
        void ImportPosts();
        void ImportRegistrationPoints();
        void ImportEvents();

        void BeforeImport();
        void AfterImport();

        void SetSettings(string settings);
    }
}
