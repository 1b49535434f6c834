using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TallaRen.Timex.SDK.ExternalSystem.UI
{
    /// <summary>
    /// The base of the controls a plugin gives the host for editing settings. The settings travel
    /// as a string whose format only the plugin knows; a control without settings keeps the
    /// defaults (null, and no locked objects).
    /// </summary>
    public class SettingsControl : UserControl
    {
        /// <summary>
        /// Raised when the user changed something, so the host can enable saving.
        /// </summary>
        public event EventHandler SettingsChanged;

        public virtual void SetSettings(string settings)
        {
        }

        public virtual string GetSettings()
        {
            return null;
        }

        /// <summary>
        /// The objects the current settings use, which must not be deleted while they do.
        /// </summary>
        public virtual IEnumerable<LockData> GetLockedObjects()
        {
            return Enumerable.Empty<LockData>();
        }

        protected void FireSettingsChangedEvent()
        {
            this.SettingsChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
