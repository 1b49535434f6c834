// Stand-in for DevExpress XtraTreeList: the columns of a tree list, each showing a member (FieldName) of the nodes'
// data records, edited with its ColumnEdit (a text editor when none is set).
using System.Collections.ObjectModel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListOptionsColumn
    {
        public bool AllowEdit { get; set; } = true;

        public bool ShowInCustomizationForm { get; set; } = true;
    }

    public class TreeListColumn
    {
        public string Name { get; set; }

        public string Caption
        {
            get { return caption; }
            set
            {
                caption = value;
                TreeList?.LayoutChanged();
            }
        }

        public string FieldName { get; set; }

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                TreeList?.LayoutChanged();
            }
        }

        /// <summary>
        /// Not linked to Visible here; in DevExpress setting either updates the other, and -1 hides
        /// the column.
        /// </summary>
        public int VisibleIndex { get; set; } = -1;

        public RepositoryItem ColumnEdit { get; set; }

        public ColumnFilterMode FilterMode { get; set; }

        public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();

        public TreeList TreeList { get; internal set; }

        public int AbsoluteIndex => TreeList?.Columns.IndexOf(this) ?? -1;

        private string caption;
        private bool visible;
    }

    public class TreeListColumnCollection : ItemCollection<TreeListColumn>
    {
        internal TreeListColumnCollection(TreeList treeList)
        {
            this.treeList = treeList;
        }

        protected override void InsertItem(int index, TreeListColumn item)
        {
            item.TreeList = treeList;
            base.InsertItem(index, item);
            treeList.LayoutChanged();
        }

        private readonly TreeList treeList;
    }
}
