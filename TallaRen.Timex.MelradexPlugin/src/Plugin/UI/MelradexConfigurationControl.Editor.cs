using System.ComponentModel;
using TallaRen.Timex.Common.Others;

namespace TallaRen.Timex.MelradexPlugin.Plugin.UI
{
    internal sealed partial class MelradexConfigurationControl
    {
        /// <summary>
        /// Only names are edited, and the addresses of the elements that have one.
        /// </summary>
        private void systemTreeList_ShowingEditor(object sender, CancelEventArgs e)
        {
            var node = systemTreeList.FocusedNode.GetData<MelradexSystemNode>();
            e.Cancel = node == null || systemTreeList.FocusedColumn == colType || systemTreeList.FocusedColumn == colAddress && !node.IsEditable;
        }
    }
}
