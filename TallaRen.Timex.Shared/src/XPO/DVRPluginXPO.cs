/*
 * Stores a plugin record that owns DVRCameraXPO rows through the "Cameras-DVR" association, and
 * stamps it with TimeForUpdate the same way the cameras are stamped. Changes to Name or
 * PluginSettings, creation and deletion raise a non-persisted Updated flag. SetChangingTimeIfNeed
 * turns that flag into a new TimeForUpdate and then lowers it. Writes to the flag are dropped
 * while XPO loads or saves the object.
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
    [Obsolete]
    public sealed class DVRPluginXPO : TimexXPObject, IUpdatable
    {
        #region Fields

        private string comment;
        private string name;
        private string pluginName;
        private byte[] pluginPublicKey;
        private string pluginSettings;
        private readonly XPDelayedProperty timeForUpdate = new XPDelayedProperty();
        private bool updated;

        #endregion

        #region Constuctors

        public DVRPluginXPO(Session session) : base(session) { }

        #endregion

        #region Properties

        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [DXDisplayName(typeof(DVRPluginXPO), "Timex", "Name")]
        public string Name { get { return name; } set { if (Name == value) return; SetPropertyValue(nameof(Name), ref name, value); Updated = true; } }
        [DXDisplayName(typeof(DVRPluginXPO), "Timex", "PluginName")]
        public string PluginName { get { return pluginName; } set { SetPropertyValue(nameof(PluginName), ref pluginName, value); } }
        public byte[] PluginPublicKey { get { return pluginPublicKey; } set { SetPropertyValue(nameof(PluginPublicKey), ref pluginPublicKey, value); } }
        /// <summary>
        /// This collection is not marked Aggregated, so XPO does not delete these cameras when the
        /// plugin is deleted.
        /// </summary>
        [Audit(AuditAttribute.EChangedValuesBehavior.Display), Association("Cameras-DVR")]
        [DXDisplayName(typeof(DVRPluginXPO), "Timex", "Cameras")]
        public XPCollection<DVRCameraXPO> Cameras { get { return GetCollection<DVRCameraXPO>(nameof(Cameras)); } }
        /// <summary>
        /// Size(-1) is the same value as SizeAttribute.Unlimited, so the settings text is stored
        /// without the default length limit, like Comment.
        /// </summary>
        [Audit(AuditAttribute.EChangedValuesBehavior.NotSave), Size(-1), DXDisplayName(typeof(DVRPluginXPO), "Timex", "Settings")]
        public string PluginSettings
        {
            get { return pluginSettings; }
            set
            {
                if (pluginSettings == value) return;
                SetPropertyValue(nameof(PluginSettings), ref pluginSettings, value);
                Updated = true;
            }
        }
        [Audit(AuditAttribute.EChangedValuesBehavior.Display), Size(SizeAttribute.Unlimited), DXDisplayName(typeof(DVRPluginXPO), "Timex", "Comment")]
        public string Comment { get { return comment; } set { SetPropertyValue(nameof(Comment), ref comment, value); } }
        [Delayed(nameof(timeForUpdate), "Update", true)]
        public DateTime TimeForUpdate { get { return (DateTime)timeForUpdate.Value; } set { timeForUpdate.Value = value; } }

        [NonPersistent]
        private bool Updated { get { return updated; } set { if (IsSaving || IsLoading) return; updated = value; } }

        #endregion

        #region Methods
        public void SetChangingTimeIfNeed(DateTime changingTime)
        {
            if (!Updated) return;
            TimeForUpdate = changingTime;
            // Lowered through the field so the IsSaving/IsLoading guard in the Updated setter
            // cannot keep it raised.
            updated = false;
        }

        public override void AfterConstruction()
        {
            base.AfterConstruction();
            // New plugins start flagged with a default TimeForUpdate, which gives the delayed
            // value a DateTime for the getter's cast.
            TimeForUpdate = new DateTime();
            updated = true;
        }

        protected override void OnDeleting()
        {
            // A deleted plugin is flagged so its removal is stamped on the next
            // SetChangingTimeIfNeed call.
            Updated = true;
        }

        public override string ToString()
        {
            return Name ?? string.Empty;
        }

        #endregion
    }
}
