/*
 * Holds the path, arguments, working directory and kill flag for launching a program, serialized
 * as JSON through its public properties and raising PropertyChanged whenever a setter changes a
 * value, so bound views stay in step.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace TallaRen.Timex.GlobalLinksPlugin.RunExe
{
    [JsonObject]
    public sealed class RunExePluginSettings : INotifyPropertyChanged
    {
        /// <summary>
        /// Being const, this value is static and not part of the JSON; callers compile it in.
        /// </summary>
        public const int WaitForHangMinutes = 15;
        private string args;
        private string filePath;
        private bool killProcess;
        private string workingDirectory;

        public RunExePluginSettings()
        {
            // Goes through the setter, so the false field default becomes true; no handler can be
            // attached yet, so no event is seen.
            this.KillProcess = true;
        }

        public string FilePath
        {
            get { return this.filePath; }
            set
            {
                // Ordinal string comparison; an equal value, including null to null, raises no
                // event.
                if (value == this.filePath) return;
                this.filePath = value;
                this.OnPropertyChanged();
            }
        }

        public string Args
        {
            get { return this.args; }
            set
            {
                if (value == this.args) return;
                this.args = value;
                this.OnPropertyChanged();
            }
        }

        public string WorkingDirectory
        {
            get { return this.workingDirectory; }
            set
            {
                if (value == this.workingDirectory) return;
                this.workingDirectory = value;
                this.OnPropertyChanged();
            }
        }

        public bool KillProcess
        {
            get { return this.killProcess; }
            set
            {
                if (value == this.killProcess) return;
                this.killProcess = value;
                this.OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // CallerMemberName fills in the calling setter's name, e.g. "Args"; with no
            // subscribers the null check skips the call.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
