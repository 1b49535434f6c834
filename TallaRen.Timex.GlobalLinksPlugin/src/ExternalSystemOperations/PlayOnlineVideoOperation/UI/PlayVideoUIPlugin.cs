/*
 * Edits a PlayVideoOperationSettings: the Oids of the checked workstations and the camera
 * properties held by the tree. The control is built on the first GetControl call. Until then
 * SetSettings only stores the settings, and building the control shows whatever is stored at that
 * moment. A change of a workstation check updates the settings object directly and raises
 * OnSettingsChanged; camera changes are forwarded from the tree. GetSettings serializes the
 * current object to JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Newtonsoft.Json;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.GlobalLinksPlugin.Common;
using TallaRen.Timex.GlobalLinksPlugin.ExternalSystemOperations.ServiceOperations;
using TallaRen.Timex.GlobalLinksPlugin.ExternalSystemOperations.ServiceOperations.UI;
using TallaRen.Timex.SDK.GlobalLink;
using TallaRen.Timex.SDK.GlobalLink.UI;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPO.Operation;

namespace TallaRen.Timex.GlobalLinksPlugin.ExternalSystemOperations.PlayOnlineVideoOperation.UI
{
    /// <summary>
    /// The settings of one "PlayOnlineVideo" operation: the workstations, each with a check box, above the tree
    /// of the cameras that can play online video.
    /// </summary>
    internal sealed class PlayVideoUIPlugin : IPlugin, ISettings
    {
        private readonly Lazy<XtraUserControl> lazyControl;
        private readonly CheckedListBox workstations = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private readonly PluginExternalSystemTreeXtraUserControl cameras = new PluginExternalSystemTreeXtraUserControl { Dock = DockStyle.Fill };
        private PlayVideoOperationSettings settings = new PlayVideoOperationSettings();
        private PluginTreeListStrategy strategy;

        public PlayVideoUIPlugin(TimexUnitOfWork uow)
        {
            // This factory runs once, on the first GetControl call, against the unit of work
            // passed in. The strategy exists only from then on, which is why Dispose checks it for
            // null.
            this.lazyControl = new Lazy<XtraUserControl>(() =>
            {
                this.strategy = new PluginTreeListStrategy(uow.ControllerExternalSystemPlugin, OperationTypeXPO.ETypes.OperationPlayOnlineVideo);
                this.cameras.Init(uow, this.strategy, OperationTypeXPO.ETypes.OperationPlayOnlineVideo);
                this.cameras.OnSettingsChanged += () => this.OnSettingsChanged?.Invoke();
                // The list holds the RabochayaStanciyaXPO objects themselves and is filled once
                // from the collection as it stands at this moment.
                this.workstations.Items.AddRange(uow.ControllerRabochieStancii.Collection.Cast<object>().ToArray());
                this.workstations.ItemCheck += (sender, e) =>
                {
                    // The Oid is read from the object at the event's index. NewValue is the state
                    // the box is about to take.
                    var oid = ((RabochayaStanciyaXPO)this.workstations.Items[e.Index]).Oid;
                    if (e.NewValue == CheckState.Checked)
                    {
                        this.settings.Workstations.Add(oid);
                    }
                    else
                    {
                        this.settings.Workstations.Remove(oid);
                    }

                    this.OnSettingsChanged?.Invoke();
                };
                // Shows settings that were set before the control existed, such as those from an
                // earlier SetSettings call.
                this.ShowSettings();
                var control = new XtraUserControl();
                control.Controls.Add(GlobalLinksPluginHelper.CreateLayout(
                    Tuple.Create(ResManager.Workstations, (Control)this.workstations),
                    Tuple.Create(ResManager.Cameras, (Control)this.cameras)));
                return control;
            });
        }

        public event Action OnSettingsChanged;

        public Control GetControl()
        {
            return this.lazyControl.Value;
        }

        public string GetSettings()
        {
            return JsonConvert.SerializeObject(this.settings);
        }

        public void SetSettings(string settings)
        {
            this.settings = JsonConvert.DeserializeObject<PlayVideoOperationSettings>(settings);
            // Before the control exists the new settings are only stored, and the lazy factory
            // shows them when it runs.
            if (this.lazyControl.IsValueCreated)
            {
                this.ShowSettings();
            }
        }

        public IEnumerable<ResultDataItemDescription> GetDescriptionData()
        {
            // This operation produces no result data items to describe.
            return new List<ResultDataItemDescription>();
        }

        public void Dispose()
        {
            // The strategy is null if the control was never built.
            this.strategy?.Dispose();
            // Reading Value here would build the control, so only a control that already exists is
            // disposed.
            if (this.lazyControl.IsValueCreated)
            {
                this.lazyControl.Value.Dispose();
            }
        }

        private void ShowSettings()
        {
            // Each listed workstation is set to checked or unchecked, so checks left from earlier
            // settings are cleared as well.
            var chosen = this.settings.Workstations.ToList();
            for (var index = 0; index < this.workstations.Items.Count; index++)
            {
                this.workstations.SetItemChecked(index, chosen.Contains(((RabochayaStanciyaXPO)this.workstations.Items[index]).Oid));
            }

            // The camera tree gets the Cameras properties object itself, so its edits go straight
            // into these settings.
            this.cameras.SetSettings(this.settings.Cameras);
        }
    }
}
