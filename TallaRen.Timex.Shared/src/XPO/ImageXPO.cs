/*
 * Persistent image record holding a full picture and a preview, each in its own delayed property
 * so the image data loads only when first read. Reading either image, once it yields a non-null
 * value, sets IsBigPropertyLoaded, and OnLoading clears it again. Image edits and deletion raise
 * the internal Updated flag, which is ignored while XPO loads or saves. SetChangingTimeIfNeed then
 * copies the caller's time into TimeForUpdate and clears the flag, so edits made between two calls
 * produce one stamp.
 */
using TallaRen.Timex.Shared.CommonClasses.Attributes;
using TallaRen.Timex.Shared.CommonClasses.Attributes.Notification;
using TallaRen.Timex.Shared.Interfaces;
using DevExpress.Xpo;
using System;
using System.Drawing;
using Audit = TallaRen.Timex.Shared.Audit.AuditAttribute;



namespace TallaRen.Timex.Shared.XPO
{
    [Notification(typeof(BaseNotificationProvider))]
    [DXDisplayName(typeof(ImageXPO), "Image")]
    [SDKClass(FriendlyName = "TimexImage", FriendlyNameInPlural = "TimexImages", Property = PropertyGenerator.GetAllProperty)]
    public sealed class ImageXPO : XPObject, IUpdatable, IBigPropertyContain
    {
        #region Fiels
        private string hashPicturePreview;
        private readonly XPDelayedProperty photo = new XPDelayedProperty();
        private readonly XPDelayedProperty photoPreview = new XPDelayedProperty();

        private readonly XPDelayedProperty timeForUpdate = new XPDelayedProperty();
        private bool updated;
        #endregion

        #region Constructors
        public ImageXPO(Session session) : base(session) {}
        #endregion

        #region Properties
        #region Public

        [SDKProperty]
        [DXDisplayName(typeof(ImageXPO), "Timex", nameof(HashPicturePreview))]
        public string HashPicturePreview { get { return hashPicturePreview; } set { SetPropertyValue(nameof(HashPicturePreview), ref hashPicturePreview, value); } }
        /// <summary>
        /// The value is written to the delayed holder rather than through SetPropertyValue, so the
        /// setter raises OnChanged itself. The equality check reads Picture first, which loads the
        /// stored image and may set IsBigPropertyLoaded. Image does not overload ==, so any new
        /// instance counts as a change, even one with the same pixels.
        /// </summary>
        [Audit.AuditAttribute(Audit.AuditAttribute.EChangedValuesBehavior.NotSave), Delayed(nameof(photo), nameof(Picture)), SDKProperty(IsDelayed = true)]
        [ValueConverter(typeof(DevExpress.Xpo.Metadata.ImageValueConverter))]
        [DXDisplayName(typeof(ImageXPO), "Timex", nameof(Picture))]
        public Image Picture { get { var image = (Image)photo.Value; if (image != null) IsBigPropertyLoaded = true; return image; } set { if (Picture == value) return; photo.Value = value; Updated = true; OnChanged(nameof(Picture)); } }
        /// <summary>
        /// The group name differs from the one on Picture, so loading one image does not pull in
        /// the other.
        /// </summary>
        [Delayed(nameof(photoPreview), nameof(PicturePreview)), SDKProperty(IsDelayed = true)]
        [ValueConverter(typeof(DevExpress.Xpo.Metadata.ImageValueConverter))]
        [DXDisplayName(typeof(ImageXPO), "Timex", nameof(PicturePreview))]
        public Image PicturePreview { get { var image = (Image)photoPreview.Value; if (image != null) IsBigPropertyLoaded = true; return image; } set { if (PicturePreview == value) return; photoPreview.Value = value; Updated = true; OnChanged(nameof(PicturePreview)); } }

        /// <summary>
        /// Internal, unlike the other classes, so code in the assembly can set or read the flag;
        /// still ignored during load and save.
        /// </summary>
        [NonPersistent]
        internal bool Updated { get { return updated; } set { if (IsSaving || IsLoading) return; updated = value; } }
        /// <summary>
        /// The true argument tells XPO to save this delayed value only when it has been modified.
        /// </summary>
        [Delayed(nameof(timeForUpdate), "Update", true)]
        public DateTime TimeForUpdate { get { return (DateTime)timeForUpdate.Value; } set { timeForUpdate.Value = value; } }
        /// <summary>
        /// Never persisted. Only the image getters set it, and only OnLoading clears it.
        /// </summary>
        [NonPersistent]
        public bool IsBigPropertyLoaded { get; private set; }

        #endregion
        #endregion

        #region Methods
        #region Public
        /// <summary>
        /// Stamps the update time only after an edit, clearing the flag through the field.
        /// </summary>
        public void SetChangingTimeIfNeed(DateTime changingTime)
        {
            if (!Updated) return;
            TimeForUpdate = changingTime;
            // The field is cleared directly because the Updated setter ignores writes during save,
            // which would leave the flag set.
            updated = false;
        }
        public override void AfterConstruction()
        {
            base.AfterConstruction();
            // new DateTime() is DateTime.MinValue, so a new image counts as older than any real
            // stamp until SetChangingTimeIfNeed runs.
            TimeForUpdate = new DateTime();
            updated = true;
        }
        #endregion

        #region Protected
        /// <summary>
        /// Reset before loading so a reloaded object reports its images as not yet read.
        /// </summary>
        protected override void OnLoading()
        {
            IsBigPropertyLoaded = false;
            base.OnLoading();
        }

        /// <summary>
        /// Deletion marks the image as changed for synchronisation.
        /// </summary>
        protected override void OnDeleting()
        {
            Updated = true;
        }
        #endregion
        #endregion
    }
}
