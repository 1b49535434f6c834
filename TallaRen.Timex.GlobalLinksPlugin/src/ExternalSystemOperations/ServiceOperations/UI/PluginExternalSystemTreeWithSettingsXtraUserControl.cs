namespace TallaRen.Timex.GlobalLinksPlugin.ExternalSystemOperations.ServiceOperations.UI
{
    using System;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using TallaRen.Timex.Common.Others;
    using TallaRen.Timex.Common.Plugin;
    using TallaRen.Timex.GlobalLinksPlugin.Common;
    using TallaRen.Timex.Shared.CommonClasses;
    using TallaRen.Timex.Shared.XPO.Operation;

    /// <summary>
    /// The tree of external system objects with the operation's own settings (OperationSettings) as text above
    /// it, for the operations that take settings.
    /// </summary>
    internal abstract class PluginExternalSystemTreeWithSettingsXtraUserControl : XtraUserControl, IPluginControl
    {
        private readonly PluginExternalSystemTreeXtraUserControl tree = new PluginExternalSystemTreeXtraUserControl { Dock = DockStyle.Fill };
        private readonly TextBox operationSettings = new TextBox { Dock = DockStyle.Fill };
        private PluginOperationProperties properties;

        protected PluginExternalSystemTreeWithSettingsXtraUserControl()
        {
            var layout = GlobalLinksPluginHelper.CreateLayout(Tuple.Create(ResManager.OperationSettings, (Control)this.operationSettings));
            layout.Dock = DockStyle.Top;
            layout.AutoSize = true;
            this.Controls.Add(this.tree);
            this.Controls.Add(layout);
            this.tree.OnSettingsChanged += () => this.OnSettingsChanged?.Invoke();
            this.operationSettings.TextChanged += (sender, e) =>
            {
                if (this.properties == null)
                {
                    return;
                }

                this.properties.OperationSettings = this.operationSettings.Text;
                this.OnSettingsChanged?.Invoke();
            };
        }

        public event Action OnSettingsChanged;

        public void Init(TimexUnitOfWork uow, PluginTreeListStrategy strategy, OperationTypeXPO.ETypes opType)
        {
            this.tree.Init(uow, strategy, opType);
        }

        public void SetSettings(PluginOperationProperties properties)
        {
            this.properties = null;
            this.operationSettings.Text = properties.OperationSettings;
            this.properties = properties;
            this.tree.SetSettings(properties);
        }
    }

    /// <summary>
    /// WakeUp: the settings are how long to wait, as a TimeSpan text ("00:00:05").
    /// </summary>
    internal sealed class PluginExternalSystemTreeWithTimeSpanXtraUserControl : PluginExternalSystemTreeWithSettingsXtraUserControl
    {
    }

    /// <summary>
    /// ImportData: the settings are those of the import.
    /// </summary>
    internal sealed class ImportDataXtraUserControl : PluginExternalSystemTreeWithSettingsXtraUserControl
    {
    }

    /// <summary>
    /// UploadTempConfiguration: the settings are how long the temporary configuration lasts.
    /// </summary>
    internal sealed class PluginExternalSystemTreeDurationImpulseXtraUserControl : PluginExternalSystemTreeWithSettingsXtraUserControl
    {
    }
}
