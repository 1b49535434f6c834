// Stand-in for DevExpress XtraEditors: the spin editor, a plain WinForms up-down control whose buttons call the
// overridable OnPressSpinUp/OnPressSpinDown.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class SpinEdit : UpDownBase
    {
        public override void UpButton() => OnPressSpinUp();

        public override void DownButton() => OnPressSpinDown();

        protected virtual void OnPressSpinUp()
        {
        }

        protected virtual void OnPressSpinDown()
        {
        }

        /// <summary>
        /// Tells the editor that what it shows has changed, so it is drawn again.
        /// </summary>
        protected void OnPropertiesChanged() => Invalidate();

        protected override void UpdateEditText()
        {
        }
    }
}
