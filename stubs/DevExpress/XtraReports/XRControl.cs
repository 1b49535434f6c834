// Stand-in for DevExpress XtraReports: the report controls a badge is exported to. Each keeps the values set on it.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    /// <summary>
    /// A control of a report band: a box with borders, colours, a font, a text and its data bindings.
    /// </summary>
    public class XRControl : Component
    {
        public object Tag { get; set; }

        public BorderSide Borders { get; set; }

        public Color BorderColor { get; set; }

        public float BorderWidth { get; set; }

        public SizeF SizeF { get; set; }

        public PointF LocationF { get; set; }

        public Color BackColor { get; set; }

        public Color ForeColor { get; set; }

        public Font Font { get; set; }

        public string Text { get; set; }

        public XRBindingCollection DataBindings { get; } = new XRBindingCollection();
    }

    public class XRLabel : XRControl
    {
        public TextAlignment TextAlignment { get; set; }
    }

    public class XRLine : XRControl
    {
        public int LineWidth { get; set; }

        public LineDirection LineDirection { get; set; }

        public DashStyle LineStyle { get; set; }
    }

    public class XRPictureBox : XRControl
    {
        public ImageSizeMode Sizing { get; set; }
    }

    public enum LineDirection
    {
        Horizontal,
        Vertical,
        BackSlant,
        Slant
    }

    /// <summary>
    /// A control property filled, when the report is built, from a data member of the data source.
    /// </summary>
    public class XRBinding
    {
        public XRBinding(string propertyName, object dataSource, string dataMember)
        {
            PropertyName = propertyName;
            DataSource = dataSource;
            DataMember = dataMember;
        }

        public string PropertyName { get; }

        public object DataSource { get; }

        public string DataMember { get; }
    }

    public class XRBindingCollection : Collection<XRBinding>
    {
        public void Add(string propertyName, object dataSource, string dataMember)
        {
            Add(new XRBinding(propertyName, dataSource, dataMember));
        }
    }
}
