/*
 * Adds a plain bordered box shape. It starts with all four sides set, hides Border from the
 * property grid, and exports as a base XRControl carrying the shared layout.
 */
using System.ComponentModel;
using System.Drawing;

using TallaRen.Timex.Shared.CommonClasses;
using DevExpress.Utils.Design;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports;
using DevExpress.XtraReports.Design;
using DevExpress.XtraReports.UI;

namespace TallaRen.Timex.RxDesigner.DesignerObjects
{
    public sealed class RectangleDesignerObject : BaseDesignerObject
    {
        public RectangleDesignerObject()
        {
            Border = (BorderSide.Left | BorderSide.Top | BorderSide.Right | BorderSide.Bottom);
            BorderColor = Color.Black;
            Name = ResManager.Rectangle;
        }

        /// <summary>
        /// Hidden from the grid but delegates to base.Border, so drawing and export still see the
        /// value. The base Clone copies it.
        /// </summary>
        [Browsable(false)]
        public new BorderSide Border
        {
            get { return base.Border; }
            set { base.Border = value; }
        }

        internal override XRControl ToXRControl()
        {
            return CopyBaseProperties(new XRControl());
        }
    }
}
