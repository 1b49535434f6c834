/*
 * Shows the given sources in a checked list, sorted by name, and keeps the shared Oid set in props
 * in step with the checks. Each user check adds or removes one source's Oid and then raises
 * OnSettingsChanged. UpdateControl rebuilds the list from the set and does not write back to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using TallaRen.Timex.Common.Plugin;
using TallaRen.Timex.Shared.XPO.Source;

namespace TallaRen.Timex.GlobalLinksPlugin.DeviceOperations.UI
{
    /// <summary>
    /// The sources an operation can be done on, each with a check box; the Oids of the checked ones are the
    /// settings.
    /// </summary>
    internal sealed class OperationGridXtraUserControl : XtraUserControl
    {
        private readonly SerializedProps<HashSet<int>> props;
        private readonly CheckedListBox grid = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        /// <summary>
        /// True while UpdateControl refills the list. GridItemCheck ignores any check events raised
        /// during that time, so a rebuild never edits the settings or raises OnSettingsChanged.
        /// </summary>
        private bool updating;

        public OperationGridXtraUserControl(SerializedProps<HashSet<int>> props, IEnumerable<SourceXPO> sources)
        {
            this.props = props;
            this.Controls.Add(this.grid);
            this.grid.ItemCheck += this.GridItemCheck;
            this.UpdateControl(sources);
        }

        public event Action OnSettingsChanged;

        /// <summary>
        /// Lists the sources again, checked as the settings say.
        /// </summary>
        public void UpdateControl(IEnumerable<SourceXPO> sources)
        {
            this.updating = true;
            this.grid.Items.Clear();
            sources.OrderBy(item => item.Name).ToList()
                .ForEach(item => this.grid.Items.Add(item, this.props.Properties.Contains(item.Oid)));
            this.updating = false;
        }

        private void GridItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (this.updating)
            {
                return;
            }

            // ItemCheck fires before the new state is applied, so e.NewValue is the state the item
            // is about to take. Adding an Oid that is already in the HashSet, or removing one that
            // is absent, leaves the set unchanged.
            var oid = ((SourceXPO)this.grid.Items[e.Index]).Oid;
            if (e.NewValue == CheckState.Checked)
            {
                this.props.Properties.Add(oid);
            }
            else
            {
                this.props.Properties.Remove(oid);
            }

            this.OnSettingsChanged?.Invoke();
        }
    }
}
