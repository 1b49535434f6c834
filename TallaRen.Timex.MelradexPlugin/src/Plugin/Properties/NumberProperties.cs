using System.ComponentModel;
using Newtonsoft.Json;

namespace TallaRen.Timex.MelradexPlugin.Plugin.Properties
{
    /// <summary>
    /// Settings of an element with a hardware address: the number the controller knows it by. The
    /// element classes derive their settings from it, and the configuration tree reads and writes the
    /// number of any element through it.
    /// </summary>
    [JsonObject]
    internal class NumberProperties : INotifyPropertyChanged
    {
        private byte number;

        public event PropertyChangedEventHandler PropertyChanged;

        public byte Number
        {
            get { return number; }
            set
            {
                if (number == value) return;
                number = value;
                OnPropertyChanged(nameof(Number));
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
