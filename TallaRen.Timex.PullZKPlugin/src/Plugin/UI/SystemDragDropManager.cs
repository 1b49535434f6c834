/*
 * Handles drag and drop for a DevExpress tree list bound to a flat List<PullZKSystemNode>, keeping
 * that list and the composite model behind ConfigurationController in step. A drag inside the same
 * tree moves the composite under the target. A drag from another tree list on the same form
 * creates a new element of the dragged type under the target and adds it and its descendants to
 * the list. Dropping a node outside the tree removes it with its whole subtree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using TallaRen.ArmoGet.ArmoLib.LinqEx;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.PullZKPlugin.ConfigurationBuilder;
using TallaRen.Timex.SDK.ExternalSystem;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

using TreeList = DevExpress.XtraTreeList.TreeList;

namespace TallaRen.Timex.PullZKPlugin.Plugin.UI
{
    internal sealed class SystemDragDropManager : DragDropManager
    {
        private readonly ConfigurationController configurationController;

        public SystemDragDropManager(TreeList treeList, ConfigurationController configurationController)
            : base(treeList)
        {
            this.configurationController = configurationController;
        }

        protected override void AfterDragNode(object sender, AfterDragNodeEventArgs e)
        {
            var systemNode = e.Node.GetData<PullZKSystemNode>();
            // A drag that ends inside the tree's client area is left alone; only releasing outside
            // the tree deletes the node.
            if (systemNode == null || TreeList.ClientRectangle.Contains(TreeList.PointToClient(Control.MousePosition)))
            {
                return;
            }

            // The data source is assumed to be the List<PullZKSystemNode> that the tree is bound
            // to.
            RemoveNode((List<PullZKSystemNode>)TreeList.DataSource, systemNode);

            // Refresh so the tree shows the rows removed from the list.
            TreeList.RefreshDataSource();
        }

        protected override void BeforeDragNode(object sender, BeforeDragNodeEventArgs e)
        {
            var systemNode = e.Node.GetData<PullZKSystemNode>();
            // The root (no parent) stays. Door and ExternalSystem items can never be dragged.
            e.CanDrag = !string.IsNullOrEmpty(systemNode?.ParentID) && !systemNode.Type.IsAny(EType.Door, EType.ExternalSystem);
        }

        protected override void DragDrop(object sender, DragEventArgs e)
        {
            var dragEventArgs = e.GetDXDragEventArgs(sender as TreeList);
            var targetNode = dragEventArgs.TargetNode.GetData<PullZKSystemNode>();

            // Same tree means a reparent; otherwise the source is treated as a template palette
            // and a new element is created.
            if (dragEventArgs.Node.TreeList.Equals(dragEventArgs.TargetNode.TreeList))
            {
                dragEventArgs.Node.GetData<PullZKSystemNode>().ElementContainer.Move(targetNode.ElementContainer);
            }
            else
            {
                ((List<PullZKSystemNode>)TreeList.DataSource).AddRange(
                    EnumerableEx.Return(configurationController.Create(dragEventArgs.Node.GetData<Common.Interfaces.ITreeNode>().Type, targetNode.ElementContainer))
                        .Expand(item => item.Children.Cast<PullZKComposite>())
                        .Select(item => new PullZKSystemNode(item)));
                TreeList.RefreshDataSource();
                TreeList.ExpandAll();
            }
        }

        protected override bool AllowDropNode(DXDragEventArgs args)
        {
            var targetNode = args.TargetNode;

            // Drops onto nothing, onto the auto-filter row, or from a tree list on another form
            // are refused.
            if (targetNode == null || targetNode is TreeListAutoFilterNode || args.Node.TreeList.FindForm() != targetNode.TreeList.FindForm())
            {
                return false;
            }

            var nodeToAddType = args.Node.GetData<Common.Interfaces.ITreeNode>().Type;
            var parent = targetNode.GetData<PullZKSystemNode>().ElementContainer;

            // Mirrors the branch in DragDrop: a cross-tree drop asks CanAddChild, a same-tree drop
            // asks CanMove.
            return args.Node.TreeList != targetNode.TreeList
                ? configurationController.CanAddChild(nodeToAddType, parent)
                : configurationController.CanMove(nodeToAddType, parent);
        }

        private void RemoveNode(List<PullZKSystemNode> list, PullZKSystemNode node)
        {
            // Removes from the flat list the row for the node and each row for its descendants,
            // then drops the element from the model.
            list.RemoveAll(item => EnumerableEx.Return(node.ElementContainer).Expand(item1 => item1.Children.Cast<PullZKComposite>()).ToArray().Contains(item.ElementContainer));
            configurationController.Remove(node.ElementContainer);
        }
    }
}
