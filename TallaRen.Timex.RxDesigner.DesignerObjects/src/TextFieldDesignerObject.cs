/*
 * Adds a text shape bound to an EmployerXPO member. Choosing Field sets the displayed Text to that
 * member's display name, and Text itself is hidden from the grid. Exporting creates a TextField
 * with empty text and a Text binding to Field, so the report fills in the value.
 */
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils.Design;
using DevExpress.XtraReports;

using TallaRen.Timex.RxDesigner.Common;
using TallaRen.Timex.RxDesigner.Controls.DevExpressCustomControls;
using TallaRen.Timex.RxDesigner.Properties;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.XPO;

using DevExpress.XtraReports.Design;
using DevExpress.XtraReports.Localization;
using DevExpress.XtraReports.UI;

namespace TallaRen.Timex.RxDesigner.DesignerObjects
{
    public class TextFieldDesignerObject : LableDesignerObject
    {
        string field;

        public TextFieldDesignerObject()
        {
            Text = string.Empty;
            Name = ResManager.BadgeTextField;
        }

        [DefaultValue(typeof(string), "Text")]
        [Category("Text")]
        [Browsable(false)]
        public new string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        [Browsable(true)]
        [Editor(typeof(FieldTreeListDropDownEditor<EmployerXPO>), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(FieldConverter<EmployerXPO>))]
        [SRCategory(ReportStringId.CatData)]
        [XtraReportsLocalizedDescription("XRBindingDataMember")]
        [DXDisplayName(typeof(ResFinder), "PropertyNamesRes", "DevExpress.XtraReports.UI.XRBinding.DataMember")]
        [DefaultValue("")]
        public string Field
        {
            get { return field; }
            set
            {
                // Returns early when the value equals the stored one. While field is still null,
                // the setter always runs, even for null.
                if (field != null && field.Equals(value))
                    return;

                // Text is set before field is stored, so the shape shows the display name of the
                // chosen EmployerXPO member.
                Text = Helpers.GetFullDisplayName(typeof (EmployerXPO), value);
                field = value;
                OnPropertyChanged("Field");
            }
        }
        internal override XRControl ToXRControl()
        {
            // The exported text is empty; when Field is set, its content comes from the binding
            // added below. The alignment, font and colour come from the label base.
            var control = CopyBaseProperties(new TextField { Text = string.Empty, TextAlignment = textAlign.ToTextAlignment(), Font = TextFont, ForeColor = TextColor });
            if (Field != null)
                control.DataBindings.Add("Text", null, Field);
            return control;
        }

        public override object Clone()
        {
            var clone = (TextFieldDesignerObject)base.Clone();
            // Assigning through the setter also recomputes Text from the copied field.
            clone.Field = Field;
            return clone;
        }
    }
}
