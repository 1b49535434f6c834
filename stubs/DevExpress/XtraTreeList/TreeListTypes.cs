// Stand-in for DevExpress XtraTreeList: the options, enums and event arguments of the tree list, and the drag-and-drop
// arguments that tell which node is dragged onto which.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public enum ShowButtonModeEnum
    {
        Default,
        ShowAlways,
        ShowForFocusedRow,
        ShowForFocusedCell,
        ShowOnlyInEditor
    }

    public enum FilterMode
    {
        Default,
        Standard,
        Extended,
        Smart
    }

    public enum DragNodesMode
    {
        Default,
        None,
        Single,
        Multiple
    }

    public class TreeListOptionsBehavior
    {
        public bool Editable { get; set; } = true;

        public bool AutoPopulateColumns { get; set; } = true;

        public bool AutoChangeParent { get; set; } = true;

        public bool EnableFiltering { get; set; }

        public bool ShowEditorOnMouseUp { get; set; }
    }

    public class TreeListOptionsClipboard
    {
        public DefaultBoolean AllowCopy { get; set; }

        public DefaultBoolean CopyNodeHierarchy { get; set; }
    }

    public class TreeListOptionsDragAndDrop
    {
        public DragNodesMode DragNodesMode { get; set; }
    }

    public class TreeListOptionsFilter
    {
        public FilterMode FilterMode { get; set; }
    }

    public class TreeListOptionsSelection
    {
        public bool UseIndicatorForSelection { get; set; }
    }

    public class TreeListOptionsView
    {
        internal TreeListOptionsView(TreeList treeList)
        {
            this.treeList = treeList;
        }

        public bool ShowColumns
        {
            get { return showColumns; }
            set
            {
                showColumns = value;
                treeList.LayoutChanged();
            }
        }

        public bool ShowCheckBoxes
        {
            get { return showCheckBoxes; }
            set
            {
                showCheckBoxes = value;
                treeList.LayoutChanged();
            }
        }

        /// <summary>
        /// Unlike the DevExpress options, which raise a change that makes the tree list redraw,
        /// these plain properties and the ones below them never call LayoutChanged, so setting one
        /// after the tree is shown changes nothing on screen.
        /// </summary>
        public bool ShowHorzLines { get; set; } = true;

        public bool ShowIndicator { get; set; } = true;

        public bool ShowRoot { get; set; } = true;

        public bool ShowAutoFilterRow { get; set; }

        public bool EnableAppearanceEvenRow { get; set; }

        public bool EnableAppearanceOddRow { get; set; }

        private readonly TreeList treeList;
        private bool showColumns = true;
        private bool showCheckBoxes;
    }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node)
        {
            Node = node;
        }

        public TreeListNode Node { get; }
    }

    public class GetStateImageEventArgs : NodeEventArgs
    {
        public GetStateImageEventArgs(TreeListNode node)
            : base(node)
        {
            NodeImageIndex = node.StateImageIndex;
        }

        public int NodeImageIndex { get; set; }
    }

    public delegate void GetStateImageEventHandler(object sender, GetStateImageEventArgs e);

    /// <summary>
    /// The colours of a node's cell, which a handler may change.
    /// </summary>
    public class GetCustomNodeCellStyleEventArgs : NodeEventArgs
    {
        public GetCustomNodeCellStyleEventArgs(TreeListNode node, TreeListColumn column)
            : base(node)
        {
            Column = column;
        }

        public TreeListColumn Column { get; }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public delegate void GetCustomNodeCellStyleEventHandler(object sender, GetCustomNodeCellStyleEventArgs e);

    /// <summary>
    /// A node's cell is about to be shown; Handled leaves it empty.
    /// </summary>
    public class CustomDrawNodeCellEventArgs : NodeEventArgs
    {
        /// <summary>
        /// The DevExpress arguments also carry what is needed to paint the cell, such as its
        /// bounds, graphics and appearance. This stub has only the node, the column and the text.
        /// </summary>
        public CustomDrawNodeCellEventArgs(TreeListNode node, TreeListColumn column, string cellText)
            : base(node)
        {
            Column = column;
            CellText = cellText;
        }

        public TreeListColumn Column { get; }

        public string CellText { get; set; }

        public bool Handled { get; set; }
    }

    public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);

    public class BeforeDragNodeEventArgs : NodeEventArgs
    {
        public BeforeDragNodeEventArgs(TreeListNode node)
            : base(node)
        {
        }

        public bool CanDrag { get; set; } = true;
    }

    public delegate void BeforeDragNodeEventHandler(object sender, BeforeDragNodeEventArgs e);

    public class AfterDragNodeEventArgs : NodeEventArgs
    {
        public AfterDragNodeEventArgs(TreeListNode node)
            : base(node)
        {
        }
    }

    public delegate void AfterDragNodeEventHandler(object sender, AfterDragNodeEventArgs e);

    public class CalcNodeDragImageIndexEventArgs : NodeEventArgs
    {
        public CalcNodeDragImageIndexEventArgs(TreeListNode node, int imageIndex)
            : base(node)
        {
            ImageIndex = imageIndex;
        }

        public int ImageIndex { get; set; }
    }

    public delegate void CalcNodeDragImageIndexEventHandler(object sender, CalcNodeDragImageIndexEventArgs e);

    /// <summary>
    /// A node's check box is about to change from <see cref="PrevState"/> to <see cref="State"/>; CanCheck false keeps it.
    /// </summary>
    public class CheckNodeEventArgs : NodeEventArgs
    {
        public CheckNodeEventArgs(TreeListNode node, CheckState prevState, CheckState state)
            : base(node)
        {
            PrevState = prevState;
            State = state;
        }

        public CheckState PrevState { get; }

        public CheckState State { get; set; }

        public bool CanCheck { get; set; } = true;
    }

    public delegate void CheckNodeEventHandler(object sender, CheckNodeEventArgs e);

    public class BeforeFocusNodeEventArgs : NodeEventArgs
    {
        public BeforeFocusNodeEventArgs(TreeListNode oldNode, TreeListNode node)
            : base(node)
        {
            OldNode = oldNode;
        }

        public TreeListNode OldNode { get; }

        public bool CanFocus { get; set; } = true;
    }

    public delegate void BeforeFocusNodeEventHandler(object sender, BeforeFocusNodeEventArgs e);

    /// <summary>
    /// A drag of tree list nodes: the node dragged and the node under the drop point.
    /// </summary>
    public class DXDragEventArgs : EventArgs
    {
        public DXDragEventArgs(DragEventArgs args, TreeListNode node, TreeListNode targetNode)
        {
            Args = args;
            Node = node;
            TargetNode = targetNode;
        }

        public DragEventArgs Args { get; }

        public TreeListNode Node { get; }

        public TreeListNode TargetNode { get; }

        public DragDropEffects Effect
        {
            get { return Args.Effect; }
            set { Args.Effect = value; }
        }
    }

    public static class TreeListDragEventArgsExtensions
    {
        /// <summary>
        /// The tree list's view of a drag: the dragged node (from the drag data) and the node of the tree list under
        /// the drop point.
        /// </summary>
        public static DXDragEventArgs GetDXDragEventArgs(this DragEventArgs e, TreeList treeList)
        {
            return new DXDragEventArgs(e, e.Data?.GetData(typeof(TreeListNode).FullName) as TreeListNode, treeList?.GetDropTargetNode(e));
        }
    }
}
