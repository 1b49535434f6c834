/*
 * Holds reader settings as two notifying properties, each of which skips the event when the new
 * value equals the current one. IdentificationMode feeds ReaderElement's list of available
 * identification modes.
 */
using TallaRen.Timex.PullZKPlugin.CommonClasses;
using TallaRen.Timex.SDKService.SDKClasses;
using System.ComponentModel;

namespace TallaRen.Timex.PullZKPlugin.Plugin.Properties
{
    internal sealed class ReaderProperties : PullZKChildrenProperties, INotifyPropertyChanged
    {
        private int readingDelay;
        [IDeviceInfoProperty("PdSettingsReadingDelay")]
        [DXDisplayName(typeof(ReaderProperties), "Timex", "ReadingDelay")]
        public int ReadingDelay
        {
            get
            {
                return this.readingDelay;
            }
            set
            {
                // Equal values return early, so OnPropertyChanged fires only on a real change.
                if (value == this.readingDelay)
                {
                    return;
                }
                this.readingDelay = value;
                this.OnPropertyChanged("ReadingDelay");
            }
        }

        /// <summary>
        /// Starts at the enum's zero value. ReaderElement reads it on every access to
        /// AvailableIdentificationModes, so a change here shows up there immediately.
        /// </summary>
        private EIdentificationMode identificationMode;
        [IDeviceInfoProperty("PdDopSchitivatelIdentificationMode")]
        [DXDisplayName(typeof(ReaderProperties), "Timex", "RejimIdentifikacii")]
        public EIdentificationMode IdentificationMode
        {
            get
            {
                return this.identificationMode;
            }
            set
            {
                // An unchanged mode returns before the event, so listeners are not notified of
                // repeated assignments.
                if (value == this.identificationMode)
                {
                    return;
                }
                this.identificationMode = value;
                this.OnPropertyChanged("IdentificationMode");
            }
        }
    }
}
