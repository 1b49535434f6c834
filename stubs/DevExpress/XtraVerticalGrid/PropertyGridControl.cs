// Stand-in for DevExpress XtraVerticalGrid: a property grid over a plain DataGridView, one line per visible row
// (caption, then the value of the row's member of SelectedObject as its editor shows it), categories in bold with their
// rows indented below, shown again when the object reports a change. A click on a value (or F2) opens the row's
// editor on it (see EditorContainer); the value goes to the selected object when the editor is posted (a check box
// at once), converted to the member's type. A value that ValidatingEditor refuses is not written and marks its row
// with the error (HasRowErrors).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid
{
    public enum PropertySort
    {
        NoSort,
        Alphabetical,
        Categorized
    }

    public class PGridOptionsBehavior
    {
        /// <summary>
        /// Render never reads this option, so rows always appear in the order of Rows. DevExpress
        /// uses it to sort or group the rows it shows.
        /// </summary>
        public PropertySort PropertySort { get; set; } = PropertySort.Categorized;
    }

    /// <summary>
    /// Render never reads any of these appearances, so they have no effect on the grid here.
    /// DevExpress paints values and modified rows with them.
    /// </summary>
    public class VGridAppearanceCollection
    {
        public AppearanceObject RecordValue { get; } = new AppearanceObject();

        public AppearanceObject ModifiedRecordValue { get; } = new AppearanceObject();

        public AppearanceObject DisabledRecordValue { get; } = new AppearanceObject();

        public AppearanceObject ModifiedRow { get; } = new AppearanceObject();
    }

    public class PropertyGridControl : EditorContainer, ISupportInitialize
    {
        public PropertyGridControl()
        {
            Rows = new VGridRows(this, null);
            grid = CreateGrid();
            grid.ColumnHeadersVisible = false;
            grid.ShowCellErrors = true;
            grid.Columns.Add(new DataGridViewTextBoxColumn { Width = RowHeaderWidth, SortMode = DataGridViewColumnSortMode.NotSortable });
            grid.Columns.Add(new DataGridViewTextBoxColumn { AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill, SortMode = DataGridViewColumnSortMode.NotSortable });
            grid.CellClick += (sender, e) => OnGridCellClick(e.RowIndex, e.ColumnIndex);
            grid.KeyDown += (sender, e) => OnKeyDown(e);
            grid.HandleCreated += (sender, e) => LayoutChanged();
            Controls.Add(grid);
        }

        public VGridRows Rows { get; }

        public object SelectedObject
        {
            get { return selectedObject; }
            set
            {
                HideEditor();
                if (selectedObject is INotifyPropertyChanged old)
                {
                    old.PropertyChanged -= OnSelectedObjectChanged;
                }

                selectedObject = value;
                if (value is INotifyPropertyChanged notifying)
                {
                    notifying.PropertyChanged += OnSelectedObjectChanged;
                }

                LayoutChanged();
            }
        }

        public BaseRow FocusedRow
        {
            get { return focusedRow; }
            set
            {
                if (value != focusedRow)
                {
                    CloseEditor();
                    focusedRow = value;
                    ShowFocus();
                }
            }
        }

        public PGridOptionsBehavior OptionsBehavior { get; } = new PGridOptionsBehavior();

        public VGridAppearanceCollection Appearance { get; } = new VGridAppearanceCollection();

        public BorderStyles BorderStyle { get; set; }

        /// <summary>
        /// RecordWidth and BorderStyle are only stored here. The value column fills the rest of the
        /// width, whereas DevExpress sizes its value column by RecordWidth.
        /// </summary>
        public int RecordWidth { get; set; } = 100;

        public int RowHeaderWidth
        {
            get { return rowHeaderWidth; }
            set
            {
                rowHeaderWidth = value;
                if (grid != null)
                {
                    grid.Columns[0].Width = value;
                }
            }
        }

        public bool HasRowErrors => rowErrors.Count > 0;

        /// <summary>
        /// Both bodies are empty in this stub, unlike DevExpress, which holds back layout between
        /// BeginInit and EndInit. Here only BeginDataUpdate defers rendering.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public void BeginDataUpdate() => updateCount++;

        public void EndDataUpdate()
        {
            if (--updateCount == 0)
            {
                LayoutChanged();
            }
        }

        public override void Refresh()
        {
            LayoutChanged();
            base.Refresh();
        }

        public BaseRow GetRowByFieldName(string fieldName) => AllRows(Rows, row => true).FirstOrDefault(row => row.Properties.FieldName == fieldName);

        public PropertyDescriptor GetPropertyDescriptor(BaseRow row)
        {
            return selectedObject == null || string.IsNullOrEmpty(row?.Properties.FieldName) ? null
                : TypeDescriptor.GetProperties(selectedObject)[row.Properties.FieldName];
        }

        public void SetRowError(RowProperties properties, string errorText)
        {
            if (string.IsNullOrEmpty(errorText))
            {
                rowErrors.Remove(properties.Row);
            }
            else
            {
                rowErrors[properties.Row] = errorText;
            }

            LayoutChanged();
        }

        public void ClearRowErrors()
        {
            rowErrors.Clear();
            LayoutChanged();
        }

        internal void LayoutChanged()
        {
            if (updateCount == 0)
            {
                Render();
            }
        }

        protected override Control EditorHost => grid;

        protected override RepositoryItem GetFocusedCellEdit()
        {
            var row = focusedRow;
            var property = GetPropertyDescriptor(row);
            if (property == null || property.IsReadOnly || row is CategoryRow || row.Properties.ReadOnly || !row.Enabled
                || !row.OptionsRow.AllowFocus || row.Properties.RowEdit?.ReadOnly == true)
            {
                return null;
            }

            return row.Properties.RowEdit ?? DefaultEdit(property.PropertyType);
        }

        protected override object GetFocusedCellValue() => GetPropertyDescriptor(focusedRow).GetValue(selectedObject);

        protected override bool SetFocusedCellValue(object value)
        {
            var property = GetPropertyDescriptor(focusedRow);
            try
            {
                property.SetValue(selectedObject, ConvertTo(value, property.PropertyType));
            }
            catch (Exception exception)
            {
                OnInvalidEditorValue(exception.Message);
                return false;
            }

            SetRowError(focusedRow.Properties, null);
            return true;
        }

        protected override void OnInvalidEditorValue(string errorText)
        {
            SetRowError(focusedRow.Properties, string.IsNullOrEmpty(errorText) ? "Invalid value" : errorText);
        }

        protected override Rectangle GetFocusedCellBounds()
        {
            var row = GridRowOf(focusedRow);
            return row == null ? Rectangle.Empty : grid.GetCellDisplayRectangle(1, row.Index, false);
        }

        protected override void RefreshCells() => LayoutChanged();

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled && (e.KeyCode == Keys.F2 || e.KeyCode == Keys.Enter))
            {
                ShowEditor();
            }
        }

        private static IEnumerable<BaseRow> AllRows(IEnumerable<BaseRow> rows, Func<BaseRow, bool> descend)
        {
            foreach (var row in rows)
            {
                yield return row;
                if (descend(row))
                {
                    foreach (var child in AllRows(row.ChildRows, descend))
                    {
                        yield return child;
                    }
                }
            }
        }

        /// <summary>
        /// Only bool and enum members get an editor of their own here, and every other type is
        /// edited as text. DevExpress also supplies dedicated editors for types such as dates and
        /// colours.
        /// </summary>
        private static RepositoryItem DefaultEdit(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type == typeof(bool) ? new RepositoryItemCheckEdit()
                : type.IsEnum ? new RepositoryItemLookUpEdit { DataSource = Enum.GetValues(type) }
                : (RepositoryItem)new RepositoryItemTextEdit();
        }

        private string DisplayText(BaseRow row)
        {
            var property = row is CategoryRow ? null : GetPropertyDescriptor(row);
            if (property == null)
            {
                return "";
            }

            var value = property.GetValue(selectedObject);
            return row.Properties.Format.FormatType != FormatType.None ? row.Properties.Format.GetDisplayText(value)
                : (row.Properties.RowEdit ?? DefaultEdit(property.PropertyType)).GetDisplayText(value);
        }

        private void Render()
        {
            grid.Rows.Clear();
            foreach (var row in AllRows(Rows.Where(item => item.Visible), item => item.Expanded).Where(item => item.Visible && IsShown(item)))
            {
                var index = grid.Rows.Add(row.Properties.Caption ?? row.Name, DisplayText(row));
                var line = grid.Rows[index];
                line.Tag = row;
                line.Cells[0].Style.Padding = new Padding(Depth(row) * 12, 0, 0, 0);
                if (row is CategoryRow)
                {
                    line.Cells[0].Style.Font = new Font(grid.Font, FontStyle.Bold);
                }
                else if (!row.Enabled || row.Properties.ReadOnly)
                {
                    line.Cells[1].Style.ForeColor = SystemColors.GrayText;
                }

                string error;
                line.Cells[1].ErrorText = rowErrors.TryGetValue(row, out error) ? error : "";
            }

            ShowFocus();
        }

        private static bool IsShown(BaseRow row) => row.ParentRow == null || row.ParentRow.Visible && row.ParentRow.Expanded && IsShown(row.ParentRow);

        private static int Depth(BaseRow row) => row.ParentRow == null ? 0 : Depth(row.ParentRow) + 1;

        private DataGridViewRow GridRowOf(BaseRow row) => grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(line => line.Tag == row);

        private void ShowFocus()
        {
            var line = GridRowOf(focusedRow);
            if (line != null && grid.IsHandleCreated)
            {
                try
                {
                    grid.CurrentCell = line.Cells[0];
                }
                catch (InvalidOperationException)
                {
                }
            }
        }

        private void OnSelectedObjectChanged(object sender, PropertyChangedEventArgs e) => LayoutChanged();

        private void OnGridCellClick(int rowIndex, int columnIndex)
        {
            if (rowIndex < 0 || rowIndex >= grid.Rows.Count)
            {
                return;
            }

            FocusedRow = (BaseRow)grid.Rows[rowIndex].Tag;
            if (columnIndex == 1)
            {
                ShowEditor();
            }
        }

        private readonly DataGridView grid;
        private readonly Dictionary<BaseRow, string> rowErrors = new Dictionary<BaseRow, string>();
        private object selectedObject;
        private BaseRow focusedRow;
        private int updateCount;
        private int rowHeaderWidth = 100;
    }
}
