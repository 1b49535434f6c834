// Stand-in for DevExpress.XtraEditors.Repository: the settings and events of an editor, kept apart from the editor so
// that a tree list or grid creates an editor from them for the cell being edited. The events are raised with the
// editor as sender; an editor made for a cell gets a copy of the settings with the handlers attached so far.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    public abstract class RepositoryItem : ISupportInitialize
    {
        public string Name { get; set; }

        /// <summary>
        /// AutoHeight, like BorderStyle below, is only stored here; in DevExpress both change how
        /// the editor is sized and drawn.
        /// </summary>
        public bool AutoHeight { get; set; } = true;

        public bool ReadOnly
        {
            get { return readOnly; }
            set
            {
                readOnly = value;
                OnPropertiesChanged();
            }
        }

        public BorderStyles BorderStyle { get; set; }

        public FormatInfo DisplayFormat { get; } = new FormatInfo();

        public FormatInfo EditFormat { get; } = new FormatInfo();

        /// <summary>
        /// The editor these settings belong to, if any.
        /// </summary>
        public BaseEdit OwnerEdit { get; internal set; }

        public event EventHandler EditValueChanged;

        public event ChangingEventHandler EditValueChanging;

        public event ConvertEditValueEventHandler ParseEditValue;

        /// <summary>
        /// Does nothing here, and neither does EndInit; in DevExpress the pair holds back change
        /// notifications while the settings are set up.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// An editor with a copy of these settings, for a cell of a tree list or grid.
        /// </summary>
        public BaseEdit CreateEditor()
        {
            var editor = CreateEditorInstance();
            var copy = (RepositoryItem)MemberwiseClone();
            editor.SetProperties(copy);
            return editor;
        }

        protected abstract BaseEdit CreateEditorInstance();

        /// <summary>
        /// The text a cell shows for a value.
        /// </summary>
        public virtual string GetDisplayText(object editValue)
        {
            return DisplayFormat.GetDisplayText(editValue);
        }

        protected void OnPropertiesChanged()
        {
            OwnerEdit?.OnPropertiesChanged();
        }

        private bool readOnly;

        internal void RaiseEditValueChanged(BaseEdit editor)
        {
            EditValueChanged?.Invoke(editor, EventArgs.Empty);
        }

        internal bool RaiseEditValueChanging(BaseEdit editor, ChangingEventArgs e)
        {
            EditValueChanging?.Invoke(editor, e);
            return !e.Cancel;
        }

        internal object RaiseParseEditValue(BaseEdit editor, object value)
        {
            var e = new ConvertEditValueEventArgs(value);
            ParseEditValue?.Invoke(editor, e);
            return e.Value;
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        public MaskProperties Mask { get; } = new MaskProperties();

        public int MaxLength { get; set; }

        public char PasswordChar { get; set; }

        public DefaultBoolean AllowNullInput { get; set; } = DefaultBoolean.Default;

        protected override BaseEdit CreateEditorInstance() => new TextEdit();

        /// <summary>
        /// Whether the text may become the editor's value: it must match the mask.
        /// </summary>
        internal virtual bool IsValidText(string text) => Mask.IsMatch(text);

        /// <summary>
        /// The value of a text that <see cref="IsValidText"/> accepts.
        /// </summary>
        internal virtual object ParseText(string text) => text;
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();

        public event ButtonPressedEventHandler ButtonClick;

        protected override BaseEdit CreateEditorInstance() => new ButtonEdit();

        internal void RaiseButtonClick(BaseEdit editor, EditorButton button)
        {
            ButtonClick?.Invoke(editor, new ButtonPressedEventArgs(button));
        }
    }

    /// <summary>
    /// A look-up: the editor's value is the <see cref="ValueMember"/> of an item of <see cref="DataSource"/>, and it
    /// shows that item's <see cref="DisplayMember"/>.
    /// </summary>
    public class RepositoryItemLookUpEdit : RepositoryItemButtonEdit
    {
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                OnPropertiesChanged();
            }
        }

        public string DisplayMember
        {
            get { return displayMember; }
            set
            {
                displayMember = value;
                OnPropertiesChanged();
            }
        }

        public string ValueMember
        {
            get { return valueMember; }
            set
            {
                valueMember = value;
                OnPropertiesChanged();
            }
        }

        /// <summary>
        /// Columns, ShowHeader, ShowFooter, ShowLines and HideSelection are only stored: the
        /// editor's list shows one text per item, unlike DevExpress, whose drop-down lays the items
        /// out in these columns.
        /// </summary>
        public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();

        public string NullText { get; set; } = "";

        public bool ShowHeader { get; set; } = true;

        public bool ShowFooter { get; set; } = true;

        public bool ShowLines { get; set; } = true;

        public bool HideSelection { get; set; } = true;

        public EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }

        protected override BaseEdit CreateEditorInstance() => new LookUpEdit();

        internal IEnumerable<object> GetItems()
        {
            var list = dataSource is IListSource source ? source.GetList() : dataSource as IEnumerable;
            return list == null ? new object[0] : (IEnumerable<object>)new List<object>(Cast(list));
        }

        internal object GetItemValue(object item) => Member(item, ValueMember);

        internal string GetItemText(object item) => Convert.ToString(Member(item, DisplayMember), CultureInfo.CurrentCulture);

        /// <summary>
        /// The item whose value equals the given one (or has the same text, so that a byte and an int agree).
        /// </summary>
        internal object FindItem(object value)
        {
            if (value == null)
            {
                return null;
            }

            foreach (var item in GetItems())
            {
                var itemValue = GetItemValue(item);
                if (Equals(itemValue, value) || Convert.ToString(itemValue) == Convert.ToString(value))
                {
                    return item;
                }
            }

            return null;
        }

        public override string GetDisplayText(object editValue)
        {
            var item = FindItem(editValue);
            return item == null ? NullText : GetItemText(item);
        }

        private static IEnumerable<object> Cast(IEnumerable list)
        {
            foreach (var item in list)
            {
                yield return item;
            }
        }

        private static object Member(object item, string member)
        {
            return string.IsNullOrEmpty(member) || item == null ? item : TypeDescriptor.GetProperties(item)[member]?.GetValue(item);
        }

        private object dataSource;
        private string displayMember;
        private string valueMember;
    }

    /// <summary>
    /// A number editor: the text becomes a decimal between <see cref="MinValue"/> and <see cref="MaxValue"/> (no limit
    /// while both are 0).
    /// </summary>
    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        public decimal MaxValue { get; set; }

        public decimal MinValue { get; set; }

        public bool IsFloatValue { get; set; } = true;

        internal override bool IsValidText(string text)
        {
            decimal value;
            return string.IsNullOrEmpty(text) || base.IsValidText(text) && decimal.TryParse(text, out value)
                && (MinValue == 0 && MaxValue == 0 || value >= MinValue && value <= MaxValue)
                && (IsFloatValue || decimal.Truncate(value) == value);
        }

        internal override object ParseText(string text) => string.IsNullOrEmpty(text) ? (object)null : decimal.Parse(text);
    }

    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit
    {
    }

    public class RepositoryItemDateEdit : RepositoryItemButtonEdit
    {
        public RepositoryItemTimeEdit CalendarTimeProperties { get; } = new RepositoryItemTimeEdit();

        /// <summary>
        /// NullDate is only stored here, so a value equal to it is shown through DisplayFormat like
        /// any other, unlike DevExpress, which shows such a value as empty text.
        /// </summary>
        public object NullDate { get; set; }

        internal override bool IsValidText(string text)
        {
            return string.IsNullOrEmpty(text) || ParseText(text) != null;
        }

        internal override object ParseText(string text)
        {
            DateTime value;
            return DateTime.TryParseExact(text, EditFormat.FormatString, CultureInfo.CurrentCulture, DateTimeStyles.None, out value)
                || DateTime.TryParse(text, out value) ? (object)value : null;
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        public string Caption { get; set; } = "";

        public event EventHandler CheckStateChanged;

        protected override BaseEdit CreateEditorInstance() => new CheckEdit();

        internal void RaiseCheckStateChanged(BaseEdit editor)
        {
            CheckStateChanged?.Invoke(editor, EventArgs.Empty);
        }
    }

    public class RepositoryItemTrackBar : RepositoryItem
    {
        public int Minimum { get; set; }

        public int Maximum { get; set; } = 10;

        public bool ShowValueToolTip { get; set; }

        protected override BaseEdit CreateEditorInstance() => new TrackBarControl();
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        public RepositoryItemRadioGroup()
        {
            Items.CollectionChanged += (sender, e) => OnPropertiesChanged();
        }

        public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();

        protected override BaseEdit CreateEditorInstance() => new RadioGroup();

        public override string GetDisplayText(object editValue)
        {
            foreach (var item in Items)
            {
                if (Equals(item.Value, editValue))
                {
                    return item.Description;
                }
            }

            return "";
        }
    }

    public class RepositoryItemCollection : ItemCollection<RepositoryItem>
    {
    }
}
