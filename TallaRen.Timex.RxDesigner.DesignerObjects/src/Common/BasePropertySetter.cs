using System.Collections.Generic;
using System.ComponentModel;

namespace TallaRen.Timex.RxDesigner.Common
{
    /// <summary>
    /// Property storage for designer objects: a changed value is stored and announced through PropertyChanged,
    /// an equal one is ignored.
    /// </summary>
    public abstract class BasePropertySetter : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void SetPropertyValue<T>(string propertyName, ref T field, T value)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;
            field = value;
            OnPropertyChanged(propertyName);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
