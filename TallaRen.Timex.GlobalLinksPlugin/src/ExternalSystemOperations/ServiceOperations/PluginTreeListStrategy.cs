/*
 * Configures an external-systems tree to show plugin nodes that relate to one operation type.
 * CreateNodes starts from the root of each non-internal plugin in the controller and filters
 * branches with a predicate based on that type. SetListStyle styles the TreeList and keeps it in
 * Tree. The other members turn off status, multi-select and sorting options and report no service
 * state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using TallaRen.Timex.Common.Controllers;
using TallaRen.Timex.Common.Controls.ExternalSystemsTree;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.GlobalLinksPlugin.Common;
using TallaRen.Timex.Shared.XPO.ExternalSystems;
using TallaRen.Timex.Shared.XPO.Operation;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using TallaRen.Timex.SDK.GlobalLink.Service;
using TallaRen.Timex.SDKService.SDKClasses;
using System.Reactive.Linq;
using TallaRen.Timex.SDK.GlobalLink;

namespace TallaRen.Timex.GlobalLinksPlugin.ExternalSystemOperations.ServiceOperations
{
    internal sealed class PluginTreeListStrategy : ITreeListStrategy
    {

        #region Constructors

        /// <summary>
        /// The operation type chosen here decides which nodes match in CreateNodes.
        /// </summary>
        public PluginTreeListStrategy(ExternalSystemPluginController controller, OperationTypeXPO.ETypes operationType)
        {
            this.controller = controller;
            this.operationType = operationType;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Set by SetListStyle and null until it runs.
        /// </summary>
        internal TreeList Tree { get; private set; }

        #endregion

        #region ITreeListStrategy

        public bool BacklightDisableFocusNode => false;

        public bool MultiSelect => false;

        public bool ShowStatus => false;

        public bool ShowAccessControlDevices => false;

        public bool DontSortFirstLevelNodes => false;

        public Action<BeforeFocusNodeEventArgs> BeforeFocusNodeCallback => null;
        public bool ShowSynchronizationStatus => false;

        /// <summary>
        /// A node matches when one of its supported commands has the chosen type. A plugin's own
        /// root also matches when the type is Root, even without such a command. Each remaining
        /// item is wrapped in an ExternalSystemNode.
        /// </summary>
        public IEnumerable<ISystemNode> CreateNodes()
        {
            return controller.Collection
                .Where(item => !item.PluginInfo.IsInternalPlugin())
                .Select(item => item.Root)
                .FilterUnnecessaryBrunches(item => item.Children,
                    item =>
                        item.SupportedCommands.Any(command => command.Type == this.operationType) ||
                        (ReferenceEquals(item.Plugin.Root, item) && this.operationType == OperationTypeXPO.ETypes.Root)) //agregat nodes
                .Select(item => new ExternalSystemNode(item));

        }

        public void SetListStyle(TreeList treeList, TreeListColumn colName)
        {
            this.Tree = treeList;

            // Turns off odd and even row styling and the row indicator, then turns on checkboxes
            // and the active filter.
            treeList.OptionsView.EnableAppearanceOddRow = treeList.OptionsView.EnableAppearanceEvenRow = treeList.OptionsView.ShowIndicator = false;
            treeList.OptionsView.ShowCheckBoxes = treeList.ActiveFilterEnabled = true;

            var visibleColumns = new[] { "colName", "colType", "colService" };
            // Every column not named in visibleColumns is hidden and also left out of the
            // customization form, so it cannot be shown from there.
            var hidenColumns = treeList.Columns.Where(item => !visibleColumns.Contains(item.Name)).ToList();
            hidenColumns.ForEach(col => col.Visible = col.OptionsColumn.ShowInCustomizationForm = false);
            // The columns left visible are made read-only.
            treeList.Columns.Except(hidenColumns).ForEach(item => item.OptionsColumn.AllowEdit = false);
            treeList.ForceInitialize();
        }

        #endregion

        #region Private Fileds

        private readonly ExternalSystemPluginController controller;
        private readonly OperationTypeXPO.ETypes operationType;

        #endregion


        /// <summary>
        /// Always null, because this strategy reports no service communication state.
        /// </summary>
        public CommunicationState? GetServiceState()
        {
            return null;
        }

        /// <summary>
        /// Empty, so the controller passed to the constructor is not disposed here.
        /// </summary>
        public void Dispose()
        {

        }
    }
}
