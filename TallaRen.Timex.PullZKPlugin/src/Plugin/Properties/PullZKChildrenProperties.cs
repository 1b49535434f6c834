/*
 * Holds an element's number on the panel and raises PropertyChanged each time Number takes a new
 * value, so a bound editor or other listener hears of every real change once.
 */
using System.ComponentModel;

namespace TallaRen.Timex.PullZKPlugin.Plugin.Properties
{
    /// <summary>
    /// What every element below the panel keeps: its number on the panel (door 1-4, reader 1-4...).
    /// </summary>
    internal class PullZKChildrenProperties : INotifyPropertyChanged
    {
        private int number;

        public int Number
        {
            get
            {
                return this.number;
            }
            set
            {
                // Writing the value already held does nothing and raises no event, so setting 2
                // over 2 notifies no one.
                if (value == this.number)
                {
                    return;
                }
                this.number = value;
                this.OnPropertyChanged(nameof(this.Number));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
