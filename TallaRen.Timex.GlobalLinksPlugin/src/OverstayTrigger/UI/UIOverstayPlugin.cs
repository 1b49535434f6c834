/*
 * Settings UI for one Overstay trigger. It builds its filter control on first use, exchanges that
 * control's settings as JSON and raises OnSettingsChanged when the control reports a change. It
 * returns whatever placeholder list the provider's delegate yields at the time of the call.
 */
namespace TallaRen.Timex.GlobalLinksPlugin.OverstayTrigger.UI
{
    using System;
    using System.Collections.Generic;
    using TallaRen.Timex.Common.Others;
    using TallaRen.Timex.SDK.GlobalLink;
    using TallaRen.Timex.SDK.GlobalLink.UI;
    using Newtonsoft.Json;

    internal sealed class UIOverstayPlugin : IPlugin
    {
        readonly Func<List<ResultDataItemDescription>> getDescriptionData;
        private readonly Lazy<OverstayTriggerXtraUserControl> lazyFilterControl;

        public event Action OnSettingsChanged;

        public UIOverstayPlugin(
            TimexUnitOfWork uow, 
            Func<List<ResultDataItemDescription>> descriptionDataGetter)
        {
	        // The control is created on first access, so GetSettings, SetSettings and GetControl
	        // all build it if needed.
	        this.lazyFilterControl = new Lazy<OverstayTriggerXtraUserControl>(() =>
		        new OverstayTriggerXtraUserControl(uow,
			        () =>
			        {
				        // Copied into a local so that a subscriber removed after the null check is
				        // not called through null.
				        var handler = this.OnSettingsChanged;
				        if (handler != null)
				        {
					        handler();
				        }
			        }));
	        this.getDescriptionData = descriptionDataGetter;
        }

        #region IPlugin

        public string GetSettings()
        {
            return JsonConvert.SerializeObject(this.lazyFilterControl.Value.Settings);
        }

        public void SetSettings(string settings)
        {
            this.lazyFilterControl.Value.Settings = JsonConvert.DeserializeObject<OverstayTriggerSettings>(settings);
        }

        public System.Windows.Forms.Control GetControl()
        {
            return this.lazyFilterControl.Value;
        }

        public void Dispose()
        {
            // Checks IsValueCreated so that disposing never constructs a control only to dispose
            // it.
            if (this.lazyFilterControl.IsValueCreated)
            {
                this.lazyFilterControl.Value.Dispose();
            }
        }

        public IEnumerable<ResultDataItemDescription> GetDescriptionData()
        {
            return this.getDescriptionData();
        }

        #endregion
    }
}
