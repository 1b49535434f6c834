/*
 * Clones every kind of designer object and compares each clone with its original. The clone must
 * have the same type and give a report control whose described properties match the original's.
 * Its Name must be the default that a new object of that type gets, not the name the original was
 * given.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using TallaRen.Timex.RxDesigner.DesignerObjects;
using Xunit;

namespace Timex.Tests.Designer
{
    public class CloneTests
    {
        [Fact]
        public void EachCloneIsOfItsTypeAndKeepsTheStateButTakesTheDefaultName()
        {
            var objects = new BaseDesignerObject[]
            {
                new RectangleDesignerObject(),
                new LineDesignerObject { Direction = LineDirection.Vertical, LineStyle = DashStyle.Dot, LineWidth = 4, ColorLine = Color.Blue },
                new LableDesignerObject { Text = "Guest", TextAlign = ContentAlignment.TopRight, TextColor = Color.Red, TextFont = new Font(FontFamily.GenericSansSerif, 14) },
                new TextFieldDesignerObject { Field = "LastName", TextAlign = ContentAlignment.BottomLeft },
                new PhotoDesignerObject { UsePreview = true }
            };
            foreach (var item in objects)
            {
                // The name a new object gets is saved before the rename, for comparison with the
                // clone's name.
                string defaultName = item.Name;
                item.Name = "Mine";
                // The shared properties all get non-default values, so a clone that failed to copy
                // any of them would give a different description.
                item.Location = new PointF(7, 9);
                item.Size = new SizeF(50, 30);
                item.BackColor = Color.Yellow;
                item.BorderColor = Color.Green;
                item.BorderWidth = 2;
                item.Border = BorderSide.Top;

                var clone = (BaseDesignerObject)item.Clone();

                Assert.Equal(item.GetType(), clone.GetType());
                Assert.Equal(defaultName, clone.Name);
                // Comparing the exported controls also covers settings that only one type has,
                // such as line style or text font.
                Assert.Equal(Describe(item.ToXRControl()), Describe(clone.ToXRControl()));
            }
            var field = (TextFieldDesignerObject)objects[3];
            // The designer object's own Text is checked separately on the text field's clone.
            Assert.Equal(field.Text, ((TextFieldDesignerObject)field.Clone()).Text);
        }

        /// <summary>
        /// Every value of the control but its name.
        /// </summary>
        private static string Describe(XRControl control)
        {
            // Tag, DataBindings, Site and Container are left out of the reflected properties. The
            // bindings are then appended as property=member pairs, with no separator between the
            // two joined parts.
            return string.Join("; ", control.GetType().GetProperties().Where(property => property.Name != "Tag" && property.Name != "DataBindings" && property.Name != "Site" && property.Name != "Container")
                       .Select(property => property.Name + "=" + property.GetValue(control)))
                   + string.Join("; ", control.DataBindings.Select(binding => binding.PropertyName + "=" + binding.DataMember));
        }
    }
}
