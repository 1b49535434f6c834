/*
 * Stores a camera record linked to a DVRPluginXPO through the "Cameras-DVR" association, and
 * stamps it with a time whenever it changes. Changes to Name or CameraSettings, creation and
 * deletion raise a non-persisted Updated flag. SetChangingTimeIfNeed then turns a raised flag into
 * a new TimeForUpdate and lowers it. Updated ignores writes while XPO is loading or saving, so
 * filling the object from storage never flags it.
 */
using TallaRen.Timex.Shared.Audit;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.Interfaces;
using DevExpress.Xpo;
using System;

namespace TallaRen.Timex.Shared.XPO
{
    [Log(true)]
    [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
    [DXDisplayName(typeof(DVRCameraXPO), "Timex", "Camera")]
    [Obsolete]
    public sealed class DVRCameraXPO : TimexXPObject, IUpdatable
    {
        #region Fields

        private string cameraSettings;
        private string comment;
        private DVRPluginXPO dvr;
        private string name;
        private int status;
        /// <summary>
        /// Backs TimeForUpdate as a delayed property, so the value is read from storage on first
        /// access instead of with the rest of the object.
        /// </summary>
        private readonly XPDelayedProperty timeForUpdate = new XPDelayedProperty();
        private bool updated;
        private string uuid;

        #endregion

        #region Constructors
        public DVRCameraXPO(Session session) : base(session) { }

        #endregion

        #region Properties

        [Association("Cameras-DVR")]
        public DVRPluginXPO DVR { get { return dvr; } set { if (dvr == value) return; SetPropertyValue(nameof(DVR), ref dvr, value); } }

        [Audit(AuditAttribute.EChangedValuesBehavior.Display), DXDisplayName(typeof(DVRCameraXPO), "Timex", "Name")]
        public string Name
        {
            get { return name; }
            set
            {
                if (name == value) return;
                SetPropertyValue(nameof(Name), ref name, value);
                // Only this setter and CameraSettings raise the flag; changes to UUID, Comment,
                // Status or DVR leave TimeForUpdate alone.
                Updated = true;
            }
        }
        public string UUID { get { return uuid; } set { SetPropertyValue(nameof(UUID), ref uuid, value); } }
        [Audit(AuditAttribute.EChangedValuesBehavior.NotSave), DXDisplayName(typeof(DVRCameraXPO), "Timex", "Settings"), Size(-1)]
        public string CameraSettings
        {
            get { return cameraSettings; }
            set
            {
                if (cameraSettings == value) return;
                SetPropertyValue(nameof(CameraSettings), ref cameraSettings, value);
                Updated = true;
            }
        }
        [Audit(AuditAttribute.EChangedValuesBehavior.Display), Size(SizeAttribute.Unlimited), DXDisplayName(typeof(DVRCameraXPO), "Timex", "Comment")]
        public string Comment { get { return comment; } set { SetPropertyValue(nameof(Comment), ref comment, value); } }
        [Delayed(nameof(timeForUpdate), "Update", true)]
        public DateTime TimeForUpdate { get { return (DateTime)timeForUpdate.Value; } set { timeForUpdate.Value = value; } }
        [DXDisplayName(typeof(DVRCameraXPO), "Timex", "Status")]
        public int Status { get { return status; } set { SetPropertyValue(nameof(Status), ref status, value); } }

        [NonPersistent]
        private bool Updated { get { return updated; } set { if (IsSaving || IsLoading) return; updated = value; } }

        #endregion

        #region Methods
        public void SetChangingTimeIfNeed(DateTime changingTime)
        {
            if (!Updated) return;
            TimeForUpdate = changingTime;
            // Clears the field directly, skipping the IsSaving/IsLoading guard, so the flag is
            // lowered even when this runs during a save.
            updated = false;
        }
        public override string ToString()
        {
            return Name ?? string.Empty;
        }

        public override void AfterConstruction()
        {
            base.AfterConstruction();
            // Seeds the delayed value with the default DateTime so the getter's cast has a value,
            // and flags the new object so its first SetChangingTimeIfNeed call stamps it.
            TimeForUpdate = new DateTime();
            updated = true;
        }
        protected override void OnDeleting()
        {
            // Flags the deletion so a later SetChangingTimeIfNeed stamps the deleted object too.
            Updated = true;
        }

        #endregion
    }
}
