/*
 * Reads designer objects through TypeDescriptor the way a property grid does. The checks cover
 * categories, display names, descriptions, whether a value is serialized, which properties are
 * browsable, and which editor and converters are used. Location and Size typed as text pass
 * through their converters and are held inside the badge limits. A text field's Field is shown by
 * display name, and the field's Text follows it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using TallaRen.Timex.RxDesigner.Common;
using TallaRen.Timex.RxDesigner.DesignerObjects;
using TallaRen.Timex.Shared.XPO;
using Xunit;

namespace Timex.Tests.Designer
{
    public class PropertyGridTests
    {
        [Fact]
        public void TheGridReadsCategoriesNamesConvertersAndDefaults()
        {
            var line = new LineDesignerObject();
            var properties = TypeDescriptor.GetProperties(line);
            // The display name comes through localized, while the category stays "Layout".
            Assert.Equal(("Layout", "Название"), (properties["Name"].Category, properties["Name"].DisplayName));
            Assert.Equal(("Appearance", "DevExpress.XtraReports.UI.XRLine.LineWidth", "XRLineLineWidth"),
                (properties["LineWidth"].Category, properties["LineWidth"].DisplayName, properties["LineWidth"].Description));
            // BorderWidth is serialized only when it differs from its default, which 2 does.
            Assert.False(properties["BorderWidth"].ShouldSerializeValue(line));
            line.BorderWidth = 2;
            Assert.True(properties["BorderWidth"].ShouldSerializeValue(line));

            // A location typed in the grid is kept inside the badge, a size is at least 8.
            var location = properties["Location"];
            // The text is parsed with the invariant culture, so "20.5" has a decimal point; the
            // negative x is raised to 0.
            location.SetValue(line, location.Converter.ConvertFromString(null, CultureInfo.InvariantCulture, "-5, 20.5"));
            Assert.Equal(new PointF(0, 20.5f), line.Location);
            Assert.Equal("0, 20.5", location.Converter.ConvertToString(null, CultureInfo.InvariantCulture, line.Location));
            var size = properties["Size"];
            size.SetValue(line, size.Converter.ConvertFromString(null, CultureInfo.InvariantCulture, "0, 5000"));
            // A width of 0 is raised to 8, and a height of 5000 is cut to the badge's maximum
            // height.
            Assert.Equal(new SizeF(8, BadgeSize.MaxSize.Height), line.Size);

            // Border is hidden in a rectangle's grid.
            Assert.False(TypeDescriptor.GetProperties(new RectangleDesignerObject())["Border"].IsBrowsable);

            // A text field shows its employee field by display name and picks it with the field tree.
            var field = new TextFieldDesignerObject { Field = "CardNumber" };
            var fieldProperties = TypeDescriptor.GetProperties(field);
            Assert.False(fieldProperties["Text"].IsBrowsable);
            Assert.Equal("Data", fieldProperties["Field"].Category);
            // Field is picked with a tree drop-down over the fields of EmployerXPO.
            Assert.IsType<FieldTreeListDropDownEditor<EmployerXPO>>(fieldProperties["Field"].GetEditor(typeof(UITypeEditor)));
            // The stored name "CardNumber" is shown as "MainCard", and the field's Text takes that
            // same display name.
            Assert.Equal("MainCard", fieldProperties["Field"].Converter.ConvertToString(field.Field));
            Assert.Equal("MainCard", field.Text);
        }
    }
}
