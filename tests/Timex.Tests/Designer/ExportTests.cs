/*
 * Exports each kind of designer object with ToXRControl and checks the report control it gives
 * back. The checks cover the control type, its Tag, borders and colours, text settings, and the
 * data bindings that connect text fields and photos to data members. Bindings reduces a control's
 * bindings to (property, source, member) triples so they can be compared as arrays.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using TallaRen.Timex.RxDesigner.Controls.DevExpressCustomControls;
using TallaRen.Timex.RxDesigner.DesignerObjects;
using TallaRen.Timex.Shared.CommonClasses;
using Xunit;

namespace Timex.Tests.Designer
{
    public class ExportTests
    {
        [Fact]
        public void EachObjectGivesItsReportControlWithItsPropertiesAndBinding()
        {
            var rectangle = new RectangleDesignerObject
            {
                Location = new PointF(5, 6), Size = new SizeF(40, 20), BorderWidth = 3, BorderColor = Color.Red, BackColor = Color.Yellow
            }.ToXRControl();
            // The exact type is compared: a rectangle exports as a plain XRControl, not a
            // subclass.
            Assert.Equal(typeof(XRControl), rectangle.GetType());
            // A border width of 3 comes out as 3f on all four sides.
            Assert.Equal((ResManager.Rectangle, BorderSide.Left | BorderSide.Top | BorderSide.Right | BorderSide.Bottom, 3f, Color.Red, Color.Yellow),
                (rectangle.Tag, rectangle.Borders, rectangle.BorderWidth, rectangle.BorderColor, rectangle.BackColor));
            Assert.Equal((new PointF(5, 6), new SizeF(40, 20)), (rectangle.LocationF, rectangle.SizeF));

            var line = (XRLine)new LineDesignerObject
            {
                Direction = LineDirection.Slant, LineStyle = DashStyle.Dash, LineWidth = 3, ColorLine = Color.Blue
            }.ToXRControl();
            // The Tag is cast to object so that the expected tuple has the same element types as
            // the actual one.
            Assert.Equal((LineDirection.Slant, DashStyle.Dash, 3, Color.Blue, (object)ResManager.BadgeLine),
                (line.LineDirection, line.LineStyle, line.LineWidth, line.ForeColor, line.Tag));

            var font = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold);
            var label = (XRLabel)new LableDesignerObject
            {
                Text = "Guest", TextAlign = ContentAlignment.BottomRight, TextColor = Color.Green, TextFont = font
            }.ToXRControl();
            // ContentAlignment.BottomRight maps to the TextAlignment of the same name.
            Assert.Equal(("Guest", TextAlignment.BottomRight, Color.Green, font), (label.Text, label.TextAlignment, label.ForeColor, label.Font));
            // A label's text is fixed, so it has no bindings.
            Assert.Empty(label.DataBindings);

            var field = (TextField)new TextFieldDesignerObject { Field = "LastName", TextAlign = ContentAlignment.TopLeft }.ToXRControl();
            // A text field exports empty Text, and gets its value through a single "Text" binding
            // to its Field, with no data source of its own.
            Assert.Equal((string.Empty, TextAlignment.TopLeft), (field.Text, field.TextAlignment));
            Assert.Equal(new[] { ("Text", (object)null, "LastName") }, Bindings(field));
            // A text field with no Field set gets no binding.
            Assert.Empty(new TextFieldDesignerObject().ToXRControl().DataBindings);

            var photo = (PhotoPictureBox)new PhotoDesignerObject().ToXRControl();
            Assert.Equal((ImageSizeMode.ZoomImage, Color.White), (photo.Sizing, photo.BackColor));
            Assert.Equal(new[] { ("Image", (object)null, "EmployerPhoto.Picture") }, Bindings(photo));
            // UsePreview switches the photo's binding from Picture to PicturePreview.
            Assert.Equal("EmployerPhoto.PicturePreview", new PhotoDesignerObject { UsePreview = true }.ToXRControl().DataBindings.Single().DataMember);
        }

        private static (string, object, string)[] Bindings(XRControl control)
        {
            return control.DataBindings.Select(binding => (binding.PropertyName, binding.DataSource, binding.DataMember)).ToArray();
        }
    }
}
