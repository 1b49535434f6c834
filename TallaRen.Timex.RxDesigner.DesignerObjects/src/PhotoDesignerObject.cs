/*
 * Adds a badge shape that stands for the employee photo. On the surface it shows a placeholder
 * user image fitted inside its borders. When exported, it becomes a PhotoPictureBox whose Image is
 * bound to the full or preview picture field, chosen by UsePreview.
 */
using System.ComponentModel;
using System.Drawing;

using TallaRen.Timex.RxDesigner.Common;
using TallaRen.Timex.RxDesigner.Controls.DevExpressCustomControls;
using TallaRen.Timex.RxDesigner.Properties;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.XPO;

using DevExpress.Data.Utils;
using DevExpress.Utils.Design;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports;
using DevExpress.XtraReports.Localization;
using DevExpress.XtraReports.UI;

namespace TallaRen.Timex.RxDesigner.DesignerObjects
{
    public sealed class PhotoDesignerObject : BaseDesignerObject
    {
        const string EmployerFullPhotoField = "EmployerPhoto.Picture";
        /// <summary>
        /// Binding path used instead of the full picture when UsePreview is true.
        /// </summary>
        internal const string EmployerPreviewPhotoField = "EmployerPhoto.PicturePreview";

        bool usePreview;

        /// <summary>
        /// Internal constructor; BaseDesignerObject.Clone passes nonPublic true to Activator so
        /// clones can still be made. Back colour starts as White rather than the base Transparent.
        /// </summary>
        internal PhotoDesignerObject()
        {
            BackColor = Color.White;
            Name = ResManager.Photo;
            UsePreview = false;
        }

        [SRCategory(ReportStringId.CatLayout)]
        [LocalizedDisplayName("UsePreview")]
        [TypeConverter(typeof(BooleanTypeConverter))]
        [DefaultValue(false)]
        public bool UsePreview
        {
            get { return usePreview; }
            set
            {
                SetPropertyValue<bool>("UsePreview",ref usePreview,value);
            }
        }

        internal override void Draw(Graphics graphics)
        {
            base.Draw(graphics);
            // Shrinks the box by BorderWidth on every side: size 60x80 with width 2 gives 56x76,
            // placed at Location plus (2,2). This keeps the image inside the border.
            SizeF newSize = SizeF.Subtract(Size, new SizeF((BorderWidth* 2), (BorderWidth * 2)));
            RectangleF rect = Zoom.Instance.ToZoomRectangle(new PointF(Location.X + BorderWidth,Location.Y + BorderWidth), new SizeF(newSize.Width, newSize.Height));
            // Resources.user is scaled with ZoomImage sizing inside the inner zoomed rectangle.
            graphics.DrawImage(Resources.user, ImageTool.CalculateImageRect(rect, Resources.user.Size, ImageSizeMode.ZoomImage));
        }
        internal override XRControl  ToXRControl()
        {
            var control = CopyBaseProperties(new PhotoPictureBox { Sizing = ImageSizeMode.ZoomImage });
            // A null data source is passed with a field path; the path depends on UsePreview.
            control.DataBindings.Add("Image",null,UsePreview?EmployerPreviewPhotoField : EmployerFullPhotoField);
            return control;
        }

        public override object Clone()
        {
            var clone = (PhotoDesignerObject)base.Clone();
            clone.UsePreview = UsePreview;
            return clone;
        }
    }
}
