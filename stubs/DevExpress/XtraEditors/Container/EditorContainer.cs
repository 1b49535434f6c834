// Stand-in for DevExpress XtraEditors: the base of the controls that edit their cells with editors made from
// repository items (the tree list and the property grid). ShowEditor puts an editor over the focused cell
// (ShowingEditor may refuse, ShownEditor follows); PostEditor checks its value (ValidatingEditor) and writes it to the
// cell if the user changed it; CloseEditor posts and removes the editor. A check box is posted as soon as it is
// ticked; other editors when the user presses Enter, leaves the control or focuses another cell, or the code
// posts or closes them (Escape drops the change).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Container
{
    public abstract class EditorContainer : Control
    {
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();

        public BaseEdit ActiveEditor { get; private set; }

        public object EditingValue => ActiveEditor?.EditValue;

        public event CancelEventHandler ShowingEditor;

        public event EventHandler ShownEditor;

        public event BaseContainerValidateEditorEventHandler ValidatingEditor;

        public void ShowEditor()
        {
            var item = ActiveEditor == null ? GetFocusedCellEdit() : null;
            if (item == null)
            {
                return;
            }

            var showing = new CancelEventArgs();
            ShowingEditor?.Invoke(this, showing);
            if (showing.Cancel)
            {
                return;
            }

            var editor = item.CreateEditor();
            editor.SetEditValueSilently(GetFocusedCellValue());
            editor.EditValueChanged += (sender, e) =>
            {
                if (editor is CheckEdit)
                {
                    PostEditor();
                }
            };
            editor.KeyDown += (sender, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    CloseEditor();
                }
                else if (e.KeyCode == Keys.Escape)
                {
                    HideEditor();
                }
            };
            ActiveEditor = editor;
            editor.Bounds = GetFocusedCellBounds();
            PlacingEditor = true;
            try
            {
                EditorHost.Controls.Add(editor);
            }
            finally
            {
                PlacingEditor = false;
            }

            editor.BringToFront();
            editor.Focus();
            ShownEditor?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Writes the active editor's value to its cell, if the user changed it and ValidatingEditor lets it pass.
        /// </summary>
        public bool PostEditor()
        {
            var editor = ActiveEditor;
            if (editor == null || !editor.IsModified)
            {
                return true;
            }

            var e = new BaseContainerValidateEditorEventArgs(editor.EditValue);
            ValidatingEditor?.Invoke(this, e);
            if (!e.Valid)
            {
                editor.ErrorText = e.ErrorText;
                OnInvalidEditorValue(e.ErrorText);
                return false;
            }

            editor.IsModified = false;
            return SetFocusedCellValue(e.Value);
        }

        public bool CloseEditor()
        {
            if (!PostEditor())
            {
                return false;
            }

            HideEditor();
            return true;
        }

        public void HideEditor()
        {
            var editor = ActiveEditor;
            if (editor == null)
            {
                return;
            }

            ActiveEditor = null;
            EditorHost.Controls.Remove(editor);
            editor.Dispose();
            RefreshCells();
        }

        /// <summary>
        /// Whether the editor is being put on the host (which may move the host's current cell).
        /// </summary>
        protected bool PlacingEditor { get; private set; }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            CloseEditor();
        }

        /// <summary>
        /// A read-only grid of whole rows, on which the container shows its cells.
        /// </summary>
        protected static DataGridView CreateGrid()
        {
            return new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false
            };
        }

        /// <summary>
        /// The control the editor is put on.
        /// </summary>
        protected abstract Control EditorHost { get; }

        /// <summary>
        /// The editor settings of the focused cell, or null when it cannot be edited.
        /// </summary>
        protected abstract RepositoryItem GetFocusedCellEdit();

        protected abstract object GetFocusedCellValue();

        protected abstract bool SetFocusedCellValue(object value);

        protected abstract Rectangle GetFocusedCellBounds();

        /// <summary>
        /// Shows the values again.
        /// </summary>
        protected abstract void RefreshCells();

        protected virtual void OnInvalidEditorValue(string errorText)
        {
        }

        /// <summary>
        /// The value as the type of the cell's member: itself when it fits, else converted from it or from its text.
        /// </summary>
        protected static object ConvertTo(object value, Type type)
        {
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || target.IsInstanceOfType(value))
            {
                return value;
            }

            if (value is string text && string.IsNullOrEmpty(text) && (target != type || !type.IsValueType))
            {
                return null;
            }

            var converter = TypeDescriptor.GetConverter(target);
            if (converter.CanConvertFrom(value.GetType()))
            {
                return converter.ConvertFrom(value);
            }

            return target.IsEnum ? Enum.ToObject(target, value) : Convert.ChangeType(value, target);
        }
    }
}
