using System.ComponentModel;
using Newtonsoft.Json;

namespace TallaRen.Timex.MelradexPlugin.Plugin.Properties
{
    /// <summary>
    /// The controller event of the reader that makes a worktime mark of the employee: an access with the
    /// passage through the door, or any access granted.
    /// </summary>
    internal enum CountWorktimeEventBy
    {
        AccessGrantedEnterOkEvent,
        AccessGrantedEvent
    }

    /// <summary>
    /// Settings of a reader's registration point.
    /// </summary>
    [JsonObject]
    internal sealed class RegistrationPointProperties : INotifyPropertyChanged
    {
        private CountWorktimeEventBy countWorktimeEventBy;

        public event PropertyChangedEventHandler PropertyChanged;

        public CountWorktimeEventBy CountWorktimeEventBy
        {
            get { return countWorktimeEventBy; }
            set
            {
                if (countWorktimeEventBy == value) return;
                countWorktimeEventBy = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CountWorktimeEventBy)));
            }
        }
    }
}
