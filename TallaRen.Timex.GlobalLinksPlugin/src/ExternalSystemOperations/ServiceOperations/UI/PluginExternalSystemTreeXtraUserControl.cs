/*
 * Wraps an external-systems tree with a ribbon holding select-all and clear-all buttons, and keeps
 * the tree's checkboxes in step with the ExternalSystemOids collection of a
 * PluginOperationProperties object. Init wires three subscriptions: supported-command changes
 * re-enable nodes, the embedded control's AfterBuildTree reapplies checks, and the tree's
 * BeforeCheckNode intercepts clicks. A click edits the oid collection directly, cancels the tree's
 * own toggle, and RefreshTreeAndButtons then derives every node's checked and enabled state from
 * the collection, raises OnSettingsChanged and updates the buttons. Parent changes reload the data
 * source with the AfterBuildTree subscription suspended, and Dispose releases all subscriptions.
 */
namespace TallaRen.Timex.GlobalLinksPlugin.ExternalSystemOperations.ServiceOperations.UI
{
    using TallaRen.ArmoGet.ArmoLib.LinqEx;

    using TallaRen.Timex.Common.Controls.ExternalSystemsTree;
    using TallaRen.Timex.Common.Others;
    using TallaRen.Timex.Common.Plugin;
    using TallaRen.Timex.Shared.CommonClasses;
    using TallaRen.Timex.Shared.XPO.ExternalSystems;
    using TallaRen.Timex.Shared.XPO.Operation;

    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Nodes;
    using DevExpress.XtraTreeList.Nodes.Operations;

    using System;
    using System.Linq;
    using System.Reactive.Disposables;
    using System.Reactive.Linq;
    using System.Reactive.Subjects;
    using System.Windows.Forms;

    /// <summary> User control for ExternalSystemOperation.</summary>
    internal sealed partial class PluginExternalSystemTreeXtraUserControl : XtraUserControl, IPluginControl
    {
        /// <summary>
        /// Disposed and recreated around each parent change so that tree rebuilds are ignored while
        /// the data source reloads.
        /// </summary>
        private IDisposable afterBuildTreeSubscription;
        private IDisposable beforeCheckNodeSubscription;
        /// <summary>
        /// Compared against each external system's supported commands in HasSupportedCommand to
        /// decide whether its node may be enabled and checked.
        /// </summary>
        private OperationTypeXPO.ETypes operationType;

        /// <summary>
        /// Its ExternalSystemOids collection decides which nodes are checked; the click and button
        /// handlers edit it in place, and the tree's checked state is only ever copied from it.
        /// </summary>
        private PluginOperationProperties pluginOperationProperties;

        private IDisposable supportedCommandsChanged;

        /// <summary>
        /// Null until Init takes it from the strategy, which the AfterBuildTree handler checks
        /// before refreshing.
        /// </summary>
        private TreeList tree;

        public PluginExternalSystemTreeXtraUserControl()
        {
            // Must run before SetupUI, which sets captions on the ribbon items that
            // InitializeComponent creates.
            this.InitializeComponent();

            this.SetupUI();

            // Reapplies the localized captions whenever the culture changes; the handler is
            // removed in Dispose.
            LocalCulture.Changed += this.SetupUI;
        }

        /// <summary> Simple event receiver.</summary>
        public event Action OnSettingsChanged;

        /// <summary>
        ///     Sets ExternalSystemOids. Method needed for abstraction additional settings used in ExternalSystem operations.
        /// </summary>
        public void SetSettings(PluginOperationProperties properties)
        {
            // Nothing is refreshed here; the tree shows this selection on the next refresh after a
            // tree build, a parent change or a click.
            this.pluginOperationProperties = properties;
        }

        /// <summary>
        ///     Inits PluginExternalSystemTreeUserControl.
        /// </summary>
        public void Init(TimexUnitOfWork uow, PluginTreeListStrategy strategy, OperationTypeXPO.ETypes opType)
        {
            // Only added, deleted or reset commands affect enabling; Throttle waits until a second
            // has passed without further changes before passing on the latest one, and ObserveOn
            // returns to the synchronization context current when Init runs, so SetEnabled touches
            // nodes there.
            this.supportedCommandsChanged = uow.ControllerExternalSystemObjects.SupportedCommandsChanged
                .Where(item => item.EventArgs.ListChangedType == System.ComponentModel.ListChangedType.ItemAdded ||
                               item.EventArgs.ListChangedType == System.ComponentModel.ListChangedType.ItemDeleted ||
                               item.EventArgs.ListChangedType == System.ComponentModel.ListChangedType.Reset)
                .Throttle(TimeSpan.FromSeconds(1)).ObserveOn(System.Threading.SynchronizationContext.Current).Subscribe(item => this.SetEnabled());

            // The embedded control builds the nodes through the same strategy whose Tree is used
            // below.
            this.externalSystemsTreeXtraUserControl1.Init(
                uow,
                strategy);     // Inherytance does not work with XtraUserControls
            // Must be assigned before the BeforeCheckNode subscription, whose add handler
            // dereferences this field.
            this.tree = strategy.Tree;
            this.SubscribeOnAfterBuildTree();
            // Routes every checkbox click through treeList_BeforeCheckNode before the tree changes
            // the node.
            this.beforeCheckNodeSubscription = Observable.FromEventPattern<CheckNodeEventHandler, CheckNodeEventArgs>(
                    item => this.tree.BeforeCheckNode += item,
                    item => this.tree.BeforeCheckNode -= item)
                .Subscribe(item => this.treeList_BeforeCheckNode(item.EventArgs));

            this.operationType = opType;
            // Each call to Init adds another handler; Dispose removes one.
            this.ParentChanged += this.PluginExternalSystemTreeXtraUserControl_ParentChanged;
        }

        private void SetupUI()
        {
            // Captions come from ResManager so that they follow the current culture.
            this.barButtonItemSelectAll.SetupRibbonButtonUI(ResManager.SelectAll, null, null);
            this.barButtonItemClearAll.SetupRibbonButtonUI(ResManager.ClearAll, null, null);
            this.ribbonPageMain.Text = ResManager.Main;
            this.ribbonPageGroupMain.Text = ResManager.Selection;
        }

        private void SubscribeOnAfterBuildTree()
        {
            // FromEvent attaches the handler on subscribe and detaches it when the subscription is
            // disposed.
            this.afterBuildTreeSubscription = Observable.FromEvent(item => this.externalSystemsTreeXtraUserControl1.AfterBuildTree += item, item => this.externalSystemsTreeXtraUserControl1.AfterBuildTree -= item).Subscribe(
                item =>
                    {
                        if (this.tree != null)
                        {
                            this.RefreshTreeAndButtons();
                        }
                    });
        }

        private void UnsubscribeFromAfterBuildTree()
        {
            this.afterBuildTreeSubscription?.Dispose();
        }

        /// <summary>
        /// Walks every node and recomputes only Enabled for nodes backed by an ExternalSystemNode;
        /// checked state is left as it is.
        /// </summary>
        private void SetEnabled()
        {
            this.tree.NodesIterator.DoOperation(
                node => this.GetDataFromNode(node).IfNotNull(data => data.Enabled = this.HasSupportedCommand(data.ExternalSystemXPO)));
        }

        private void OnNodesCheckedChanged()
        {
            this.OnSettingsChanged?.Invoke();
        }

        /// <summary>
        /// Sets Enabled and Checked for one node from the current properties; for example, with
        /// oids {5} the node for system 5 becomes checked and its parent's indeterminate state is
        /// updated, while the node for system 7 becomes unchecked.
        /// </summary>
        private void ProcessCheckBoxes(TreeListNode node)
        {
            var data = this.GetDataFromNode(node);

            // Skips nodes without an ExternalSystemNode record and every node while no properties
            // have been set.
            if (data == null
                || this.pluginOperationProperties == null)
            {
                return;
            }

            data.Enabled = this.HasSupportedCommand(data.ExternalSystemXPO);

            node.Checked = this.pluginOperationProperties.ExternalSystemOids.Contains(data.ExternalSystemXPO.Oid);

            if (node.Checked)
            {
                node.ParentNode.SetIndeterminateState();
            }
        }

        private void SetupButtonsState()
        {
            // Select All is enabled only if some enabled node's oid is not yet selected; with
            // enabled oids {1, 2} and a selection of {1}, Except yields {2}, so it is enabled.
            // Clear All is enabled whenever anything is selected.
            this.barButtonItemSelectAll.Enabled = this.externalSystemsTreeXtraUserControl1.GetAllNodes().Where(node => node.Enabled)
                .Select(node => node.ExternalSystemXPO.Oid).Except(this.pluginOperationProperties.ExternalSystemOids).Any();
            this.barButtonItemClearAll.Enabled = this.pluginOperationProperties.ExternalSystemOids.Any();
        }

        private void barButtonItemSelectAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            TimexLog.LogOperation(TimexLog.User, "ExternalSystemsTreeXtraUserControl\\SelectAllButton_Click");
            // Adds only the enabled oids that are missing, so an oid is never added twice and
            // disabled systems are never selected.
            this.externalSystemsTreeXtraUserControl1.GetAllNodes().Where(node => node.Enabled)
                .Select(node => node.ExternalSystemXPO.Oid).Except(this.pluginOperationProperties.ExternalSystemOids)
                .ForEach(oid => this.pluginOperationProperties.ExternalSystemOids.Add(oid));
            this.RefreshTreeAndButtons();
        }

        /// <summary>
        /// Applies node state first, then notifies listeners, then updates the buttons, all derived
        /// from the same oid collection.
        /// </summary>
        internal void RefreshTreeAndButtons()
        {
            this.tree.NodesDoOperation(this.ProcessCheckBoxes);
            this.OnNodesCheckedChanged();
            this.SetupButtonsState();
        }

        private void barButtonItemClearAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            TimexLog.LogOperation(TimexLog.User, "ExternalSystemsTreeXtraUserControl\\ClearAllButton_Click");
            // Empties the shared collection; the refresh that follows unchecks every node.
            this.pluginOperationProperties.ExternalSystemOids.Clear();
            this.RefreshTreeAndButtons();
        }

        private ExternalSystemNode GetDataFromNode(TreeListNode node)
        {
            // A null record casts to null, which the callers check for.
            return (ExternalSystemNode)this.tree.GetDataRecordByNode(node);
        }

        /// <summary>
        /// True when the system lists a command of the operation type, or, for the Root type, when
        /// the system is its plugin's root object; &amp;&amp; binds tighter than ||.
        /// </summary>
        private bool HasSupportedCommand(ExternalSystemObjectXPO externalSystemObject)
        {
            return externalSystemObject.SupportedCommands.Any(item => item.Type == this.operationType) ||
                   this.operationType == OperationTypeXPO.ETypes.Root && externalSystemObject.Plugin.Root == externalSystemObject;
        }

        /// <summary>
        /// Toggles the oid's membership according to the node's current checked state, lets the
        /// refresh set Checked from the collection, and cancels the tree's own toggle in every
        /// path. Clicking an unchecked node for oid 3 adds 3, the refresh checks the node, and
        /// CanCheck = false stops the tree from toggling it back.
        /// </summary>
        private void treeList_BeforeCheckNode(CheckNodeEventArgs e)
        {
            var data = this.GetDataFromNode(e.Node);

            // Nodes without data or without a supported command, and every node before settings
            // are set, cannot be toggled.
            if (data == null 
                || !this.HasSupportedCommand(data.ExternalSystemXPO)
                || this.pluginOperationProperties == null)
            {
                e.CanCheck = false;
                return;
            }

            if (!e.Node.Checked)
            {
                this.pluginOperationProperties.ExternalSystemOids.Add(data.ExternalSystemXPO.Oid);
            }
            else
            {
                this.pluginOperationProperties.ExternalSystemOids.Remove(data.ExternalSystemXPO.Oid);
            }

            this.RefreshTreeAndButtons();
            e.CanCheck = false;
        }

        #region Disposing


        /// <summary> Attendant method.</summary>
        protected override void Dispose(bool disposing)
        {
            // Removes the culture handler and ends every subscription so that none of them calls
            // back into the disposed control.
            if (disposing)
            {
                LocalCulture.Changed -= this.SetupUI;
                this.supportedCommandsChanged?.Dispose();
                this.beforeCheckNodeSubscription?.Dispose();
                this.UnsubscribeFromAfterBuildTree();
                // The embedded tree control is disposed explicitly as well.
                this.externalSystemsTreeXtraUserControl1.IfNotNull(item => item.Dispose());

                this.ParentChanged -= this.PluginExternalSystemTreeXtraUserControl_ParentChanged;
                this.components?.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Reloads the data source and reapplies checks and button states when the control gets a
        /// parent; unlike RefreshTreeAndButtons, it does not raise OnSettingsChanged.
        /// </summary>
        private void PluginExternalSystemTreeXtraUserControl_ParentChanged(object sender, EventArgs e)
        {
            // Suspends AfterBuildTree handling while reloading; finally restores it even when the
            // parent is removed or a step throws.
            this.UnsubscribeFromAfterBuildTree();

            try
            {
                if (this.Parent == null)
                {
                    return;
                }

                this.tree.RefreshDataSource();
                this.tree.NodesDoOperation(this.ProcessCheckBoxes);
                this.SetupButtonsState();
            }
            finally
            {
                this.SubscribeOnAfterBuildTree();
            }
        }
    }
}
