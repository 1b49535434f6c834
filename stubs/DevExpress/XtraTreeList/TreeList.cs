// Stand-in for DevExpress XtraTreeList: a tree list over a plain DataGridView. Bound to a list (DataSource), it makes a
// node of each record and hangs it under the record whose KeyFieldName value ("ID") equals its ParentFieldName value
// ("ParentID"); the others are roots. The grid shows the visible columns of the nodes whose parents are expanded,
// indented by level ("+"/"-" before a node with children: a click there expands or collapses it), and a check box
// column when OptionsView.ShowCheckBoxes is on. The user focuses a node by clicking it, ticks a check box
// (BeforeCheckNode may refuse), edits a cell with a double click or F2 (see EditorContainer), and drags nodes with the
// mouse: BeforeDragNode may refuse, the drag data holds the TreeListNode, the target tree list raises DragEnter,
// DragOver and DragDrop (it moves no node itself: the handlers do), and the source raises AfterDragNode.
// DragNodeTo and ClickNodeCheckBox make those gestures for a test, as the user would.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;

namespace DevExpress.XtraTreeList
{
    public class TreeList : EditorContainer, ISupportInitialize
    {
        public TreeList()
        {
            Columns = new TreeListColumnCollection(this);
            Nodes = new TreeListNodes();
            NodesIterator = new TreeListNodesIterator(this);
            OptionsView = new TreeListOptionsView(this);
            grid = CreateGrid();
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid.CurrentCellChanged += (sender, e) => OnGridCurrentCellChanged();
            grid.CellMouseClick += (sender, e) => OnGridCellMouseClick(e);
            grid.CellDoubleClick += (sender, e) => OnGridCellDoubleClick(e.RowIndex, e.ColumnIndex);
            grid.KeyDown += (sender, e) => OnKeyDown(e);
            grid.MouseDown += (sender, e) => OnGridMouseDown(e);
            grid.MouseMove += (sender, e) => OnGridMouseMove(e);
            grid.DragEnter += (sender, e) => OnDragEnter(e);
            grid.DragOver += (sender, e) => OnDragOver(e);
            grid.DragDrop += (sender, e) => OnDragDrop(e);
            grid.DragLeave += (sender, e) => OnDragLeave(e);
            grid.HandleCreated += (sender, e) => LayoutChanged();
            Controls.Add(grid);
        }

        public TreeListColumnCollection Columns { get; }

        public TreeListNodes Nodes { get; }

        public TreeListNodesIterator NodesIterator { get; }

        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();

        public TreeListOptionsClipboard OptionsClipboard { get; } = new TreeListOptionsClipboard();

        public TreeListOptionsDragAndDrop OptionsDragAndDrop { get; } = new TreeListOptionsDragAndDrop();

        public TreeListOptionsFilter OptionsFilter { get; } = new TreeListOptionsFilter();

        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();

        public TreeListOptionsView OptionsView { get; }

        public ShowButtonModeEnum ShowButtonMode { get; set; }

        public bool ActiveFilterEnabled { get; set; } = true;

        public object StateImageList { get; set; }

        public string KeyFieldName { get; set; } = "ID";

        public string ParentFieldName { get; set; } = "ParentID";

        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                RefreshDataSource();
            }
        }

        public TreeListNode FocusedNode
        {
            get { return focusedNode; }
            set { SetFocusedNode(value); }
        }

        public TreeListColumn FocusedColumn { get; set; }

        /// <summary>
        /// Only the focused node here. In DevExpress, with OptionsSelection.MultiSelect on, it
        /// holds every selected node.
        /// </summary>
        public IReadOnlyList<TreeListNode> Selection => focusedNode == null ? new TreeListNode[0] : new[] { focusedNode };

        public override bool AllowDrop
        {
            get { return base.AllowDrop; }
            set
            {
                base.AllowDrop = value;
                grid.AllowDrop = value;
            }
        }

        public event GetStateImageEventHandler GetStateImage;

        public event GetCustomNodeCellStyleEventHandler NodeCellStyle;

        public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;

        public event BeforeDragNodeEventHandler BeforeDragNode;

        public event AfterDragNodeEventHandler AfterDragNode;

        public event CalcNodeDragImageIndexEventHandler CalcNodeDragImageIndex;

        public event CheckNodeEventHandler BeforeCheckNode;

        public event BeforeFocusNodeEventHandler BeforeFocusNode;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public void BeginUpdate()
        {
            updateCount++;
        }

        public void EndUpdate()
        {
            if (--updateCount == 0)
            {
                LayoutChanged();
            }
        }

        public void ForceInitialize()
        {
            LayoutChanged();
        }

        public void BestFitColumns(bool applyAutoWidth)
        {
            grid.AutoResizeColumns();
        }

        public void ExpandAll()
        {
            BeginUpdate();
            AllNodes().Where(node => node.HasChildren).ToList().ForEach(node => node.Expanded = true);
            EndUpdate();
        }

        public object GetDataRecordByNode(TreeListNode node) => node?.DataRecord;

        /// <summary>
        /// Makes the nodes again from the data source's records; a record keeps the expanded and checked states of its
        /// node, and the focus stays on it.
        /// </summary>
        public void RefreshDataSource()
        {
            var states = new Dictionary<object, TreeListNode>();
            foreach (var node in AllNodes())
            {
                states[StateKey(node)] = node;
            }

            var focusedKey = focusedNode == null ? null : StateKey(focusedNode);
            var records = Records().Select(record => new Record(record, Member(record, KeyFieldName), Member(record, ParentFieldName))).ToList();
            var keys = new HashSet<object>(records.Where(record => record.Key != null).Select(record => record.Key));
            var children = records.Where(record => record.Parent != null && keys.Contains(record.Parent)).ToLookup(record => record.Parent);
            var added = new HashSet<object>();
            if (OptionsBehavior.AutoPopulateColumns && Columns.Count == 0 && records.Count > 0)
            {
                foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(records[0].Data))
                {
                    if (property.IsBrowsable && property.Name != KeyFieldName && property.Name != ParentFieldName)
                    {
                        Columns.Add(new TreeListColumn { FieldName = property.Name, Caption = property.DisplayName, Name = "col" + property.Name, Visible = true });
                    }
                }
            }

            void Add(TreeListNodes into, TreeListNode parent, Record record)
            {
                var node = new TreeListNode(this, parent, record.Data);
                TreeListNode old;
                if (states.TryGetValue(StateKey(node), out old))
                {
                    node.State(old.Expanded, old.CheckState);
                }

                into.Add(node);
                if (record.Key != null && added.Add(record.Key))
                {
                    foreach (var child in children[record.Key])
                    {
                        Add(node.Nodes, node, child);
                    }
                }
            }

            BeginUpdate();
            Nodes.Clear();
            foreach (var record in records.Where(record => record.Parent == null || !keys.Contains(record.Parent)))
            {
                Add(Nodes, null, record);
            }

            SetFocusedNode(AllNodes().FirstOrDefault(node => Equals(StateKey(node), focusedKey)) ?? AllNodes().FirstOrDefault());
            EndUpdate();
        }

        /// <summary>
        /// Drags a node onto another node, of this tree list or another, as the user does with the mouse: BeforeDragNode,
        /// then the target's DragEnter, DragOver and (unless the effect is None) DragDrop, then AfterDragNode. With no
        /// target node the node is dropped outside any tree list. Gives the drop's effect.
        /// </summary>
        public DragDropEffects DragNodeTo(TreeListNode node, TreeListNode targetNode)
        {
            if (!BeginDrag(node))
            {
                return DragDropEffects.None;
            }

            var effect = DragDropEffects.None;
            var target = targetNode?.TreeList;
            if (target != null)
            {
                var point = target.IsHandleCreated ? target.PointToScreen(target.NodeBounds(targetNode).Location) : Point.Empty;
                var e = new DragEventArgs(DragData(node), 0, point.X, point.Y, DragDropEffects.All, DragDropEffects.None);
                target.dropTarget = Tuple.Create(e, targetNode);
                try
                {
                    target.OnDragEnter(e);
                    target.OnDragOver(e);
                    if (e.Effect != DragDropEffects.None)
                    {
                        target.OnDragDrop(e);
                    }
                }
                finally
                {
                    target.dropTarget = null;
                }

                effect = e.Effect;
            }

            AfterDragNode?.Invoke(this, new AfterDragNodeEventArgs(node));
            return effect;
        }

        /// <summary>
        /// Clicks a node's check box as the user does: BeforeCheckNode may refuse the new state.
        /// </summary>
        public void ClickNodeCheckBox(TreeListNode node)
        {
            var args = new CheckNodeEventArgs(node, node.CheckState, node.CheckState == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked);
            BeforeCheckNode?.Invoke(this, args);
            if (args.CanCheck)
            {
                node.CheckState = args.State;
            }

            LayoutChanged();
        }

        internal void LayoutChanged()
        {
            if (updateCount == 0)
            {
                Render();
            }
        }

        internal IEnumerable<TreeListNode> AllNodes() => Flatten(Nodes, node => true);

        internal TreeListColumn FindColumn(object column)
        {
            return column as TreeListColumn ?? (column is string field ? Columns.FirstOrDefault(item => item.FieldName == field)
                : column is int index && index >= 0 && index < Columns.Count ? Columns[index] : null);
        }

        internal TreeListNode GetDropTargetNode(DragEventArgs e)
        {
            if (dropTarget != null && dropTarget.Item1 == e)
            {
                return dropTarget.Item2;
            }

            var point = grid.PointToClient(new Point(e.X, e.Y));
            var row = grid.HitTest(point.X, point.Y).RowIndex;
            return row >= 0 ? grid.Rows[row].Tag as TreeListNode : null;
        }

        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            DefaultEffect(drgevent);
            base.OnDragEnter(drgevent);
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            DefaultEffect(drgevent);
            base.OnDragOver(drgevent);
        }

        protected override Control EditorHost => grid;

        protected override RepositoryItem GetFocusedCellEdit()
        {
            var column = FocusedColumn ?? VisibleColumns().FirstOrDefault();
            var property = focusedNode?.Property(column?.FieldName);
            if (property == null || property.IsReadOnly || !OptionsBehavior.Editable || !column.OptionsColumn.AllowEdit)
            {
                return null;
            }

            FocusedColumn = column;
            return column.ColumnEdit ?? new RepositoryItemTextEdit();
        }

        protected override object GetFocusedCellValue() => focusedNode.GetValue(FocusedColumn);

        protected override bool SetFocusedCellValue(object value)
        {
            try
            {
                focusedNode.SetValue(FocusedColumn, ConvertTo(value, focusedNode.Property(FocusedColumn.FieldName).PropertyType));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        protected override Rectangle GetFocusedCellBounds()
        {
            var bounds = NodeBounds(focusedNode);
            var column = grid.Columns.Cast<DataGridViewColumn>().FirstOrDefault(item => item.Tag == FocusedColumn);
            return column == null || bounds.IsEmpty ? bounds
                : grid.GetCellDisplayRectangle(column.Index, grid.Rows.Cast<DataGridViewRow>().First(row => row.Tag == focusedNode).Index, false);
        }

        protected override void RefreshCells() => LayoutChanged();

        private sealed class Record
        {
            public Record(object data, object key, object parent)
            {
                Data = data;
                Key = key;
                Parent = parent;
            }

            public object Data { get; }

            public object Key { get; }

            public object Parent { get; }
        }

        private IEnumerable<object> Records()
        {
            var list = dataSource is IListSource source ? source.GetList() : dataSource as System.Collections.IEnumerable;
            return list?.Cast<object>() ?? Enumerable.Empty<object>();
        }

        private static object Member(object record, string name)
        {
            return string.IsNullOrEmpty(name) ? null : TypeDescriptor.GetProperties(record)[name]?.GetValue(record);
        }

        private object StateKey(TreeListNode node) => Member(node.DataRecord, KeyFieldName) ?? node.DataRecord ?? node;

        private static IEnumerable<TreeListNode> Flatten(TreeListNodes nodes, Func<TreeListNode, bool> descend)
        {
            foreach (var node in nodes)
            {
                yield return node;
                if (descend(node))
                {
                    foreach (var child in Flatten(node.Nodes, descend))
                    {
                        yield return child;
                    }
                }
            }
        }

        private List<TreeListColumn> VisibleColumns()
        {
            return Columns.Where(column => column.Visible).OrderBy(column => column.VisibleIndex < 0 ? int.MaxValue : column.VisibleIndex)
                .ThenBy(column => column.AbsoluteIndex).ToList();
        }

        private void SetFocusedNode(TreeListNode node)
        {
            if (node == focusedNode)
            {
                return;
            }

            var before = new BeforeFocusNodeEventArgs(focusedNode, node);
            BeforeFocusNode?.Invoke(this, before);
            if (!before.CanFocus)
            {
                if (IsHandleCreated)
                {
                    BeginInvoke((Action)LayoutChanged);
                }

                return;
            }

            CloseEditor();
            focusedNode = node;
            ShowFocus();
        }

        private void Render()
        {
            if (rendering)
            {
                return;
            }

            rendering = true;
            try
            {
                var columns = VisibleColumns();
                var check = OptionsView.ShowCheckBoxes;
                if (!grid.Columns.Cast<DataGridViewColumn>().Select(column => column.Tag).SequenceEqual(
                    (check ? new object[] { this } : new object[0]).Concat(columns)))
                {
                    grid.Columns.Clear();
                    if (check)
                    {
                        grid.Columns.Add(new DataGridViewCheckBoxColumn { ThreeState = true, Tag = this, Width = 24, AutoSizeMode = DataGridViewAutoSizeColumnMode.None });
                    }

                    foreach (var column in columns)
                    {
                        grid.Columns.Add(new DataGridViewTextBoxColumn { Tag = column, SortMode = DataGridViewColumnSortMode.NotSortable });
                    }
                }

                foreach (var column in grid.Columns.Cast<DataGridViewColumn>().Where(column => column.Tag is TreeListColumn))
                {
                    column.HeaderText = ((TreeListColumn)column.Tag).Caption;
                }

                grid.ColumnHeadersVisible = OptionsView.ShowColumns;
                grid.Rows.Clear();
                foreach (var node in Flatten(Nodes, node => node.Expanded))
                {
                    var row = new DataGridViewRow { Tag = node };
                    row.CreateCells(grid);
                    var image = new GetStateImageEventArgs(node);
                    GetStateImage?.Invoke(this, image);
                    node.StateImageIndex = image.NodeImageIndex;
                    var index = 0;
                    if (check)
                    {
                        row.Cells[index++].Value = node.CheckState;
                    }

                    foreach (var column in columns)
                    {
                        var cell = row.Cells[index++];
                        var draw = new CustomDrawNodeCellEventArgs(node, column, node.GetDisplayText(column));
                        CustomDrawNodeCell?.Invoke(this, draw);
                        cell.Value = draw.Handled ? "" : draw.CellText;
                        if (column == columns[0])
                        {
                            cell.Value = (node.HasChildren ? (node.Expanded ? "- " : "+ ") : "  ") + cell.Value;
                            cell.Style.Padding = new Padding(node.Level * Indent, 0, 0, 0);
                        }

                        var style = new GetCustomNodeCellStyleEventArgs(node, column);
                        NodeCellStyle?.Invoke(this, style);
                        if (!style.Appearance.BackColor.IsEmpty)
                        {
                            cell.Style.BackColor = cell.Style.SelectionBackColor = style.Appearance.BackColor;
                        }

                        if (!style.Appearance.ForeColor.IsEmpty)
                        {
                            cell.Style.ForeColor = cell.Style.SelectionForeColor = style.Appearance.ForeColor;
                        }
                    }

                    grid.Rows.Add(row);
                }

                ShowFocus();
            }
            finally
            {
                rendering = false;
            }
        }

        private void ShowFocus()
        {
            var row = grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(item => item.Tag == focusedNode);
            if (row == null || !grid.IsHandleCreated || grid.ColumnCount == 0)
            {
                return;
            }

            var wasRendering = rendering;
            rendering = true;
            try
            {
                grid.CurrentCell = row.Cells[grid.Columns.Cast<DataGridViewColumn>().FirstOrDefault(column => column.Tag == FocusedColumn)?.Index ?? 0];
            }
            catch (InvalidOperationException)
            {
            }
            finally
            {
                rendering = wasRendering;
            }
        }

        private Rectangle NodeBounds(TreeListNode node)
        {
            var row = grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(item => item.Tag == node);
            return row == null ? Rectangle.Empty : grid.GetRowDisplayRectangle(row.Index, false);
        }

        private TreeListNode NodeAt(int rowIndex) => rowIndex >= 0 && rowIndex < grid.Rows.Count ? grid.Rows[rowIndex].Tag as TreeListNode : null;

        private void OnGridCurrentCellChanged()
        {
            var node = NodeAt(grid.CurrentCell?.RowIndex ?? -1);
            if (rendering || node == null || PlacingEditor || !grid.ContainsFocus)
            {
                return;
            }

            FocusedColumn = grid.CurrentCell.OwningColumn.Tag as TreeListColumn ?? FocusedColumn;
            SetFocusedNode(node);
        }

        private void OnGridCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            var node = NodeAt(e.RowIndex);
            if (node == null || e.ColumnIndex < 0)
            {
                return;
            }

            if (grid.Columns[e.ColumnIndex].Tag == this)
            {
                ClickNodeCheckBox(node);
            }
            else if (grid.Columns[e.ColumnIndex].DisplayIndex == (OptionsView.ShowCheckBoxes ? 1 : 0) && node.HasChildren
                && e.X < (node.Level + 1) * Indent)
            {
                node.Expanded = !node.Expanded;
            }
        }

        private void OnGridCellDoubleClick(int rowIndex, int columnIndex)
        {
            if (NodeAt(rowIndex) == focusedNode && columnIndex >= 0 && grid.Columns[columnIndex].Tag is TreeListColumn column)
            {
                FocusedColumn = column;
                ShowEditor();
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled && e.KeyCode == Keys.F2)
            {
                ShowEditor();
            }
        }

        private void OnGridMouseDown(MouseEventArgs e)
        {
            dragNode = e.Button == MouseButtons.Left ? NodeAt(grid.HitTest(e.X, e.Y).RowIndex) : null;
            dragStart = e.Location;
        }

        private void OnGridMouseMove(MouseEventArgs e)
        {
            var size = SystemInformation.DragSize;
            if (dragNode == null || e.Button != MouseButtons.Left
                || Math.Abs(e.X - dragStart.X) < size.Width && Math.Abs(e.Y - dragStart.Y) < size.Height)
            {
                return;
            }

            var node = dragNode;
            dragNode = null;
            if (BeginDrag(node))
            {
                grid.DoDragDrop(DragData(node), DragDropEffects.All);
                AfterDragNode?.Invoke(this, new AfterDragNodeEventArgs(node));
            }
        }

        private bool BeginDrag(TreeListNode node)
        {
            var before = new BeforeDragNodeEventArgs(node);
            BeforeDragNode?.Invoke(this, before);
            if (before.CanDrag)
            {
                CalcNodeDragImageIndex?.Invoke(this, new CalcNodeDragImageIndexEventArgs(node, node.StateImageIndex));
            }

            return before.CanDrag;
        }

        private static DataObject DragData(TreeListNode node) => new DataObject(typeof(TreeListNode).FullName, node);

        private static void DefaultEffect(DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent(typeof(TreeListNode).FullName) ? e.AllowedEffect & DragDropEffects.Move : DragDropEffects.None;
        }

        private const int Indent = 16;
        private readonly DataGridView grid;
        private object dataSource;
        private TreeListNode focusedNode;
        private int updateCount;
        private bool rendering;
        private TreeListNode dragNode;
        private Point dragStart;
        private Tuple<DragEventArgs, TreeListNode> dropTarget;
    }
}
