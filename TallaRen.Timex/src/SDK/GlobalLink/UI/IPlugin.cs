using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TallaRen.Timex.SDK.GlobalLink.UI
{
    /// <summary>
    /// The UI side of a trigger or operation: the control that edits its settings, and the
    /// result fields it offers to the operations of the rule.
    /// </summary>
    public interface IPlugin : IDisposable
    {
        event Action OnSettingsChanged;

        Control GetControl();

        string GetSettings();

        void SetSettings(string settings);

        IEnumerable<ResultDataItemDescription> GetDescriptionData();
    }
}
