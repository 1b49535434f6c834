// Stand-in for DevExpress XtraEditors: the base of the editors. Each editor is a plain WinForms control inside a
// Control; its value (EditValue) changes from code or from the user, and each change raises EditValueChanging (which
// may refuse it) and EditValueChanged, the events of its settings (Properties), with the editor as sender.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// What gives editors a common look; a layout control is one.
    /// </summary>
    public interface IStyleController
    {
    }

    public abstract class BaseEdit : Control
    {
        protected BaseEdit()
        {
            properties = CreateRepositoryItem();
            properties.OwnerEdit = this;
            InnerControl = CreateInnerControl();
            InnerControl.Dock = DockStyle.Fill;
            InnerControl.Validating += (sender, e) => OnValidating(e);
            InnerControl.KeyDown += (sender, e) => OnKeyDown(e);
            Controls.Add(InnerControl);
        }

        public RepositoryItem Properties => properties;

        public virtual object EditValue
        {
            get { return editValue; }
            set { SetEditValue(value); }
        }

        /// <summary>
        /// Whether the value was changed since it was last given to the editor by a tree list or grid.
        /// </summary>
        public bool IsModified { get; set; }

        public string ErrorText { get; set; }

        public IStyleController StyleController { get; set; }

        public string ToolTipTitle { get; set; }

        public override string Text
        {
            get { return properties?.GetDisplayText(editValue); }
            set { }
        }

        public event EventHandler EditValueChanged
        {
            add { properties.EditValueChanged += value; }
            remove { properties.EditValueChanged -= value; }
        }

        public event ChangingEventHandler EditValueChanging
        {
            add { properties.EditValueChanging += value; }
            remove { properties.EditValueChanging -= value; }
        }

        public event InvalidValueExceptionEventHandler InvalidValue;

        /// <summary>
        /// Runs the editor's validation as leaving it does: Validating, and InvalidValue when a handler refuses the value.
        /// </summary>
        public bool DoValidate()
        {
            var e = new CancelEventArgs();
            OnValidating(e);
            if (!e.Cancel)
            {
                OnValidated(EventArgs.Empty);
            }

            return !e.Cancel;
        }

        protected Control InnerControl { get; }

        protected abstract RepositoryItem CreateRepositoryItem();

        protected abstract Control CreateInnerControl();

        /// <summary>
        /// Shows the value (and the settings) in the inner control.
        /// </summary>
        protected abstract void UpdateDisplay();

        protected internal virtual void OnPropertiesChanged()
        {
            UpdateDisplay();
        }

        protected bool SetEditValue(object value)
        {
            if (Equals(editValue, value))
            {
                return true;
            }

            if (!properties.RaiseEditValueChanging(this, new ChangingEventArgs(editValue, value)))
            {
                UpdateDisplay();
                return false;
            }

            editValue = value;
            IsModified = true;
            ErrorText = null;
            UpdateDisplay();
            OnEditValueChanged();
            return true;
        }

        protected virtual void OnEditValueChanged()
        {
            properties.RaiseEditValueChanged(this);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            InnerControl.Focus();
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            if (e.Cancel)
            {
                var args = new InvalidValueExceptionEventArgs("Invalid value", editValue);
                InvalidValue?.Invoke(this, args);
                ErrorText = args.ErrorText;
            }
        }

        internal void SetProperties(RepositoryItem item)
        {
            properties = item;
            item.OwnerEdit = this;
            OnPropertiesChanged();
        }

        /// <summary>
        /// Gives the editor a value without raising its events (a tree list or grid showing a cell's value).
        /// </summary>
        internal void SetEditValueSilently(object value)
        {
            editValue = value;
            IsModified = false;
            UpdateDisplay();
        }

        private RepositoryItem properties;
        private object editValue;
    }

    public class XtraUserControl : UserControl
    {
    }
}
