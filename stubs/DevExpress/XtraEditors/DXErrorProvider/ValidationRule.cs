// Stand-in for DevExpress XtraEditors: the validation rule base that editors' values are checked with.
using System.Windows.Forms;

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public enum ErrorType
    {
        None,
        Default,
        Information,
        Warning,
        Critical
    }

    public abstract class ValidationRule
    {
        public string ErrorText { get; set; }

        public ErrorType ErrorType { get; set; }

        public abstract bool Validate(Control control, object value);
    }
}
