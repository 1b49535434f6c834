// Stand-in for DevExpress XtraTreeList: the nodes of a tree list. A node stands for one data record of the tree list's
// data source (or holds its own values per column), has a parent and children, and keeps its expanded, checked and
// focused states.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        internal TreeListNode(TreeList treeList, TreeListNode parentNode, object dataRecord)
        {
            TreeList = treeList;
            ParentNode = parentNode;
            DataRecord = dataRecord;
            Nodes = new TreeListNodes();
        }

        public TreeList TreeList { get; }

        public TreeListNode ParentNode { get; }

        public TreeListNodes Nodes { get; }

        public int Level => ParentNode == null ? 0 : ParentNode.Level + 1;

        public bool HasChildren => Nodes.Count > 0;

        public int StateImageIndex { get; set; } = -1;

        public bool Expanded
        {
            get { return expanded; }
            set
            {
                expanded = value;
                TreeList.LayoutChanged();
            }
        }

        public CheckState CheckState
        {
            get { return checkState; }
            set
            {
                checkState = value;
                TreeList.LayoutChanged();
            }
        }

        public bool Checked
        {
            get { return checkState == CheckState.Checked; }
            set { CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
        }

        public bool Focused => TreeList.FocusedNode == this;

        public object GetValue(object column)
        {
            var field = TreeList.FindColumn(column)?.FieldName ?? column as string;
            return DataRecord == null || field == null ? null : Property(field)?.GetValue(DataRecord);
        }

        public void SetValue(object column, object value)
        {
            var property = Property(TreeList.FindColumn(column)?.FieldName ?? column as string);
            if (DataRecord != null && property != null && !property.IsReadOnly)
            {
                property.SetValue(DataRecord, value);
                TreeList.LayoutChanged();
            }
        }

        public string GetDisplayText(object column)
        {
            var edit = TreeList.FindColumn(column)?.ColumnEdit;
            var value = GetValue(column);
            return edit == null ? Convert.ToString(value) : edit.GetDisplayText(value);
        }

        internal object DataRecord { get; }

        /// <summary>
        /// Takes the states of the node that stood for the same record before the data source was read again.
        /// </summary>
        internal void State(bool expanded, CheckState checkState)
        {
            this.expanded = expanded;
            this.checkState = checkState;
        }

        internal PropertyDescriptor Property(string field)
        {
            return field == null || DataRecord == null ? null : TypeDescriptor.GetProperties(DataRecord)[field];
        }

        private bool expanded;
        private CheckState checkState;
    }

    /// <summary>
    /// The filter row's node (the stand-in shows no filter row, so no node is of this kind).
    /// </summary>
    public class TreeListAutoFilterNode : TreeListNode
    {
        private TreeListAutoFilterNode(TreeList treeList)
            : base(treeList, null, null)
        {
        }
    }

    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        public int Count => nodes.Count;

        public TreeListNode this[int index] => nodes[index];

        public IEnumerator<TreeListNode> GetEnumerator() => nodes.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        internal void Add(TreeListNode node) => nodes.Add(node);

        internal void Clear() => nodes.Clear();

        private readonly List<TreeListNode> nodes = new List<TreeListNode>();
    }
}

namespace DevExpress.XtraTreeList.Nodes.Operations
{
    /// <summary>
    /// Runs an operation on each node of a tree list, parents before their children.
    /// </summary>
    public class TreeListNodesIterator
    {
        internal TreeListNodesIterator(TreeList treeList)
        {
            this.treeList = treeList;
        }

        public void DoOperation(Action<TreeListNode> operation)
        {
            foreach (var node in treeList.AllNodes())
            {
                operation(node);
            }
        }

        private readonly TreeList treeList;
    }
}
