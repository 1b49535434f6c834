// Stand-in for DevExpress XtraVerticalGrid: the rows of a property grid. A category row groups rows under a caption;
// an editor row shows the member FieldName of the grid's selected object and edits it with its RowEdit (or an editor
// for the member's type). Rows nest through ChildRows.
using System.Collections.ObjectModel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraVerticalGrid.Rows
{
    public enum FixedStyle
    {
        None,
        Top,
        Bottom
    }

    public class VGridOptionsRow
    {
        public bool AllowFocus { get; set; } = true;

        public bool AllowMove { get; set; } = true;

        public bool AllowMoveToCustomizationForm { get; set; } = true;

        public bool AllowSize { get; set; } = true;
    }

    public class RowProperties
    {
        internal RowProperties(BaseRow row)
        {
            Row = row;
        }

        public BaseRow Row { get; }

        public string Caption
        {
            get { return caption; }
            set
            {
                caption = value;
                Row.Changed();
            }
        }

        /// <summary>
        /// Unlike Caption and ReadOnly, setting FieldName here does not lay the grid out again,
        /// while DevExpress updates the row for its new field.
        /// </summary>
        public string FieldName { get; set; }

        public RepositoryItem RowEdit { get; set; }

        public bool ReadOnly
        {
            get { return readOnly; }
            set
            {
                readOnly = value;
                Row.Changed();
            }
        }

        public FormatInfo Format { get; } = new FormatInfo();

        private string caption;
        private bool readOnly;
    }

    public abstract class BaseRow
    {
        protected BaseRow()
        {
            Properties = new RowProperties(this);
            ChildRows = new VGridRows(null, this);
        }

        public string Name { get; set; }

        public RowProperties Properties { get; }

        public VGridRows ChildRows { get; }

        public BaseRow ParentRow { get; internal set; }

        public VGridOptionsRow OptionsRow { get; } = new VGridOptionsRow();

        public int Height { get; set; }

        public bool IsChildRowsLoaded { get; set; }

        public FixedStyle InternalFixed { get; set; }

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                Changed();
            }
        }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                Changed();
            }
        }

        public bool Expanded
        {
            get { return expanded; }
            set
            {
                expanded = value;
                Changed();
            }
        }

        public PropertyGridControl Grid => grid ?? ParentRow?.Grid;

        /// <summary>
        /// The properties of the row's cell: a row of this grid has one.
        /// </summary>
        public RowProperties GetRowProperties(int index) => Properties;

        internal PropertyGridControl OwnerGrid
        {
            set { grid = value; }
        }

        internal void Changed() => Grid?.LayoutChanged();

        private PropertyGridControl grid;
        private bool visible = true;
        private bool enabled = true;
        private bool expanded = true;
    }

    public class CategoryRow : BaseRow
    {
    }

    public class EditorRow : BaseRow
    {
    }

    public class PGridEditorRow : EditorRow
    {
    }

    public class VGridRows : ItemCollection<BaseRow>
    {
        internal VGridRows(PropertyGridControl grid, BaseRow parentRow)
        {
            this.grid = grid;
            this.parentRow = parentRow;
        }

        protected override void InsertItem(int index, BaseRow item)
        {
            item.ParentRow = parentRow;
            item.OwnerGrid = grid;
            base.InsertItem(index, item);
            item.Changed();
        }

        private readonly PropertyGridControl grid;
        private readonly BaseRow parentRow;
    }
}
