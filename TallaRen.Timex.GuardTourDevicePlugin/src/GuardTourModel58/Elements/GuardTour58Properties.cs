/*
 * Holds three settings for a guard tour device (operating mode, identifier and flashlight timeout)
 * as JSON-serializable properties that notify listeners of changes. Each setter compares the new
 * value with the stored one and returns early when they are equal, so PropertyChanged fires only
 * on a real change, through the shared OnPropertyChanged helper.
 */
namespace TallaRen.Timex.GuardTourDevicePlugin.GuardTourModel58.Elements
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    using TallaRen.Timex.GuardTourDeviceSDK.Enums;

    using Newtonsoft.Json;

    [JsonObject]
    public sealed class GuardTour58Properties : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts as Automatic until a caller or deserialization assigns another mode.
        /// </summary>
        private EGuardTourDeviceMode deviceMode = EGuardTourDeviceMode.Automatic;
        public EGuardTourDeviceMode DeviceMode
        {
            get
            {
                return this.deviceMode;
            }

            set
            {
                if (this.deviceMode == value)
                {
                    return;
                }

                this.deviceMode = value;
                this.OnPropertyChanged();
            }
        }

        private string id;
        public string Id
        {
            get { return this.id; }
            set
            {
                // String equality compares by value, so assigning an equal string, or null over
                // null, raises no event.
                if (id == value)
                {
                    return;
                }

                this.id = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Defaults to twenty seconds; there is no range check, so zero or negative spans are
        /// stored as given.
        /// </summary>
        private TimeSpan flashlightTimeout = TimeSpan.FromSeconds(20);
        public TimeSpan FlashlightTimeout
        {
            get
            {
                return this.flashlightTimeout;
            }

            set
            {
                if (this.flashlightTimeout == value)
                {
                    return;
                }

                this.flashlightTimeout = value;
                this.OnPropertyChanged();
            }
        }

        /// <inheritdoc />
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling setter's name, for example "FlashlightTimeout",
        /// and the null-conditional call skips raising when no handler is attached.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
