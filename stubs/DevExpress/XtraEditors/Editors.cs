// Stand-in for DevExpress XtraEditors: the editors the plugins' screens use, each over a plain WinForms control - a
// text box (TextEdit, ButtonEdit, DateEdit), a drop-down list (LookUpEdit), a check box (CheckEdit), radio buttons
// (RadioGroup) and a track bar (TrackBarControl).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// A text editor: what the user types becomes the value once it matches the mask (and ParseEditValue has had its
    /// say); a text that does not match is put back to the value when the editor is left.
    /// </summary>
    public class TextEdit : BaseEdit
    {
        public new RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)base.Properties;

        public TextBoxMaskBox MaskBox => InnerControl as TextBoxMaskBox;

        public override string Text
        {
            get { return MaskBox?.Text ?? base.Text; }
            set
            {
                if (MaskBox != null)
                {
                    MaskBox.Text = value;
                }
            }
        }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemTextEdit();

        protected override Control CreateInnerControl()
        {
            var box = new TextBoxMaskBox();
            box.TextChanged += (sender, e) => OnTextEdited(box.Text);
            return box;
        }

        protected override void UpdateDisplay()
        {
            var box = MaskBox;
            if (box == null)
            {
                return;
            }

            box.PasswordChar = Properties.PasswordChar;
            box.MaxLength = Properties.MaxLength > 0 ? Properties.MaxLength : short.MaxValue;
            box.ReadOnly = Properties.ReadOnly;
            if (!typing)
            {
                showing = true;
                box.Text = Properties.GetDisplayText(EditValue);
                showing = false;
            }
        }

        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            if (MaskBox != null && !Properties.IsValidText(MaskBox.Text))
            {
                typing = false;
                UpdateDisplay();
            }

            base.OnValidating(e);
        }

        private void OnTextEdited(string text)
        {
            if (showing || !Properties.IsValidText(text))
            {
                return;
            }

            typing = true;
            try
            {
                SetEditValue(Properties.RaiseParseEditValue(this, Properties.ParseText(text)));
            }
            finally
            {
                typing = false;
            }
        }

        private bool typing;
        private bool showing;
    }

    /// <summary>
    /// A text editor with buttons beside it; a button other than the drop-down arrow raises ButtonClick.
    /// </summary>
    public class ButtonEdit : TextEdit
    {
        public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)base.Properties;

        public void PerformClick(EditorButton button)
        {
            Properties.RaiseButtonClick(this, button);
        }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemButtonEdit();

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            ShowButtons();
        }

        protected internal override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            ShowButtons();
        }

        private void ShowButtons()
        {
            foreach (var shown in Controls.OfType<Button>().ToList())
            {
                Controls.Remove(shown);
                shown.Dispose();
            }

            foreach (var button in Properties.Buttons.Where(item => item.Kind != ButtonPredefines.Combo))
            {
                // Each button is a plain WinForms button labelled "x" for Delete and "..." for
                // every other kind, unlike DevExpress, which draws each predefined kind with its
                // own glyph.
                var control = new Button { Text = button.Kind == ButtonPredefines.Delete ? "x" : "...", Width = 22, Dock = DockStyle.Right };
                control.Click += (sender, e) => PerformClick(button);
                Controls.Add(control);
            }
        }
    }

    /// <summary>
    /// There is no calendar here: a date is only typed and parsed by RepositoryItemDateEdit, and
    /// Combo buttons are skipped by ShowButtons, unlike DevExpress, whose DateEdit opens a calendar
    /// from its drop-down button.
    /// </summary>
    public class DateEdit : ButtonEdit
    {
        public new RepositoryItemDateEdit Properties => (RepositoryItemDateEdit)base.Properties;

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemDateEdit();
    }

    /// <summary>
    /// A look-up editor: a drop-down list of the items of Properties.DataSource, showing their DisplayMember; the value
    /// is the chosen item's ValueMember.
    /// </summary>
    public class LookUpEdit : ButtonEdit
    {
        public new RepositoryItemLookUpEdit Properties => (RepositoryItemLookUpEdit)base.Properties;

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemLookUpEdit();

        protected override Control CreateInnerControl()
        {
            var list = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            list.SelectedIndexChanged += (sender, e) =>
            {
                if (!showing && list.SelectedIndex >= 0)
                {
                    SetEditValue(Properties.GetItemValue(items[list.SelectedIndex]));
                }
            };
            return list;
        }

        protected override void UpdateDisplay()
        {
            var list = (ComboBox)InnerControl;
            showing = true;
            items = Properties.GetItems().ToList();
            list.Items.Clear();
            list.Items.AddRange(items.Select(Properties.GetItemText).Cast<object>().ToArray());
            list.SelectedIndex = items.IndexOf(Properties.FindItem(EditValue));
            list.Enabled = !Properties.ReadOnly;
            showing = false;
        }

        private List<object> items = new List<object>();
        private bool showing;
    }

    /// <summary>
    /// A check box whose value is true or false; each change also raises CheckStateChanged.
    /// </summary>
    public class CheckEdit : BaseEdit
    {
        public new RepositoryItemCheckEdit Properties => (RepositoryItemCheckEdit)base.Properties;

        public bool Checked
        {
            get { return EditValue is bool value && value; }
            set { EditValue = value; }
        }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemCheckEdit();

        protected override Control CreateInnerControl()
        {
            var box = new CheckBox();
            box.CheckedChanged += (sender, e) =>
            {
                if (!showing)
                {
                    SetEditValue(box.Checked);
                }
            };
            return box;
        }

        protected override void UpdateDisplay()
        {
            var box = (CheckBox)InnerControl;
            showing = true;
            box.Text = Properties.Caption;
            box.Checked = Checked;
            box.AutoCheck = !Properties.ReadOnly;
            showing = false;
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            Properties.RaiseCheckStateChanged(this);
        }

        private bool showing;
    }

    /// <summary>
    /// Radio buttons, one per item of Properties.Items; the value is the chosen item's Value.
    /// </summary>
    public class RadioGroup : BaseEdit
    {
        public new RepositoryItemRadioGroup Properties => (RepositoryItemRadioGroup)base.Properties;

        public int SelectedIndex
        {
            get { return Properties.Items.IndexOf(Properties.Items.FirstOrDefault(item => Equals(item.Value, EditValue))); }
            set { EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value].Value : null; }
        }

        public event EventHandler SelectedIndexChanged;

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemRadioGroup();

        protected override Control CreateInnerControl() => new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown };

        protected override void UpdateDisplay()
        {
            var panel = InnerControl;
            showing = true;
            if (panel.Controls.Count != Properties.Items.Count
                || panel.Controls.Cast<Control>().Where((button, index) => button.Tag != Properties.Items[index]).Any())
            {
                panel.Controls.Clear();
                foreach (var item in Properties.Items)
                {
                    var button = new RadioButton { Text = item.Description, Tag = item, AutoSize = true };
                    button.CheckedChanged += (sender, e) =>
                    {
                        if (!showing && button.Checked)
                        {
                            SetEditValue(item.Value);
                        }
                    };
                    panel.Controls.Add(button);
                }
            }

            foreach (RadioButton button in panel.Controls)
            {
                button.Checked = Equals(((RadioGroupItem)button.Tag).Value, EditValue);
                button.Enabled = !Properties.ReadOnly;
            }

            showing = false;
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
        }

        private bool showing;
    }

    public class TrackBarControl : BaseEdit
    {
        public new RepositoryItemTrackBar Properties => (RepositoryItemTrackBar)base.Properties;

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemTrackBar();

        protected override Control CreateInnerControl()
        {
            // ShowValueToolTip is not applied to this bar, so no value tip appears while dragging,
            // unlike DevExpress when that setting is on.
            var bar = new TrackBar();
            bar.ValueChanged += (sender, e) =>
            {
                if (!showing)
                {
                    SetEditValue(bar.Value);
                }
            };
            return bar;
        }

        protected override void UpdateDisplay()
        {
            var bar = (TrackBar)InnerControl;
            showing = true;
            bar.Minimum = Properties.Minimum;
            bar.Maximum = Math.Max(Properties.Minimum, Properties.Maximum);
            bar.Value = Math.Min(bar.Maximum, Math.Max(bar.Minimum, Convert.ToInt32(EditValue ?? 0)));
            bar.Enabled = !Properties.ReadOnly;
            showing = false;
        }

        private bool showing;
    }
}

namespace DevExpress.XtraEditors.Mask
{
    /// <summary>
    /// The text box inside a text editor.
    /// </summary>
    public class TextBoxMaskBox : TextBox
    {
        public string MaskBoxText => Text;
    }
}
