/*
 * Keeps the tree's list of rows and the configuration controller in step during drags.
 * AllowDropNode asks the controller whether a drop fits, DragDrop moves or creates elements and
 * adds rows for new ones, and AfterDragNode removes an element dragged out of the tree. Subtree
 * yields an element with its descendants, so rows and elements change together.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using TallaRen.Timex.Common.Interfaces;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.MelradexPlugin.ConfigurationBuilder;

namespace TallaRen.Timex.MelradexPlugin.Plugin.UI
{
    /// <summary>
    /// Drag and drop of the device tree: an element type dropped from the palette makes a new element
    /// with its own children, an element dropped inside the tree moves there, and an element dragged
    /// out of the tree is removed, all as the configuration's rules allow.
    /// </summary>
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
            var systemNode = e.Node.GetData<MelradexSystemNode>();
            // A release inside the tree's client area is a move or drop that DragDrop handles, so
            // only a release outside the tree removes the element.
            if (systemNode == null || TreeList.ClientRectangle.Contains(TreeList.PointToClient(Control.MousePosition)))
            {
                return;
            }

            // The subtree is collected before Remove, so rows for all the descendants leave the
            // data source along with the element's own row.
            var nodes = Subtree(systemNode.ElementContainer).ToList();
            ((List<MelradexSystemNode>)TreeList.DataSource).RemoveAll(item => nodes.Contains(item.ElementContainer));
            configurationController.Remove(systemNode.ElementContainer);
            TreeList.RefreshDataSource();
        }

        /// <summary>
        /// The controller itself stays in the tree.
        /// </summary>
        protected override void BeforeDragNode(object sender, BeforeDragNodeEventArgs e)
        {
            e.CanDrag = !string.IsNullOrEmpty(e.Node.GetData<MelradexSystemNode>()?.ParentID);
        }

        protected override void DragDrop(object sender, DragEventArgs e)
        {
            var dragEventArgs = e.GetDXDragEventArgs(sender as TreeList);
            var target = dragEventArgs.TargetNode.GetData<MelradexSystemNode>().ElementContainer;
            // In the same tree an existing element moves under the target; otherwise the node came
            // from the palette, and every element in the subtree that Create returns gets a row.
            if (dragEventArgs.Node.TreeList.Equals(dragEventArgs.TargetNode.TreeList))
            {
                dragEventArgs.Node.GetData<MelradexSystemNode>().ElementContainer.Move(target);
            }
            else
            {
                ((List<MelradexSystemNode>)TreeList.DataSource).AddRange(
                    Subtree(configurationController.Create(dragEventArgs.Node.GetData<ITreeNode>().Type, target)).Select(item => new MelradexSystemNode(item)));
            }

            // The rows were changed in the list directly, so the tree must be refreshed to show
            // them.
            TreeList.RefreshDataSource();
            TreeList.ExpandAll();
        }

        protected override bool AllowDropNode(DXDragEventArgs args)
        {
            var targetNode = args.TargetNode;
            // A missing target, the filter row, or a source tree on another form is refused before
            // any node data is read.
            if (targetNode == null || targetNode is TreeListAutoFilterNode || args.Node.TreeList.FindForm() != targetNode.TreeList.FindForm())
            {
                return false;
            }

            var type = args.Node.GetData<ITreeNode>().Type;
            var parent = targetNode.GetData<MelradexSystemNode>().ElementContainer;
            // Palette drags ask whether the type may be a child of the target, and in-tree drags
            // ask whether it may move there.
            return args.Node.TreeList != targetNode.TreeList ? configurationController.CanAddChild(type, parent) : configurationController.CanMove(type, parent);
        }

        private static IEnumerable<MelradexComposite> Subtree(MelradexComposite composite)
        {
            return EnumerableEx.Return(composite).Expand(item => item.Children.Cast<MelradexComposite>());
        }
    }
}
