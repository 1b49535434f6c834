/*
 * Holds the photo taken with an event; ImageValueConverter turns the System.Drawing.Image into a
 * storable value on save and back into an Image on load.
 */
using System.Drawing;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;

namespace TallaRen.Timex.Shared.XPO.Events
{
    /// <summary>
    /// The photo taken with an event.
    /// </summary>
    public sealed class EventPhotoXPO : XPObject
    {
        private Image photo;

        public EventPhotoXPO(Session session) : base(session) { }

        [ValueConverter(typeof(ImageValueConverter))]
        public Image Photo
        {
            get { return photo; }
            set { SetPropertyValue(nameof(Photo), ref photo, value); }
        }
    }
}
