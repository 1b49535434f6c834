/*
 * Stores a lock record naming an owner id, a locked object id and its ELockDataType, stamped with
 * TimeForUpdate like the other updatable records. None of the three setters raises the
 * non-persisted Updated flag. Only creation and deletion lead SetChangingTimeIfNeed to write a new
 * TimeForUpdate.
 */
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.CommonClasses.Attributes;
using TallaRen.Timex.Shared.CommonClasses.Attributes.Notification;
using TallaRen.Timex.Shared.Interfaces;
using DevExpress.Xpo;
using System;

namespace TallaRen.Timex.Shared.XPO
{
    [Notification(typeof(BaseNotificationProvider))]
    [DXDisplayName(typeof(LockDataXPO), "Timex", "LockData")]
    [SDKClass(FriendlyName = "LockRecord", FriendlyNameInPlural = "LockRecords")]
    public sealed class LockDataXPO : TimexXPObject, IUpdatable
    {
        #region Fields

        private string lockObjectId;

        private ELockDataType lockObjectType;

        private string ownerId;

        /// <summary>
        /// Delayed store for TimeForUpdate, loaded from storage on first read.
        /// </summary>
        private readonly XPDelayedProperty timeForUpdate = new XPDelayedProperty();

        private bool updated;
        #endregion

        #region Constructors
        public LockDataXPO(Session session) : base(session) { }
        #endregion

        #region Properties
        public string OwnerId { get { return ownerId; } set { SetPropertyValue(nameof(OwnerId), ref ownerId, value); } }
        public string LockObjectId { get { return lockObjectId; } set { SetPropertyValue(nameof(LockObjectId), ref lockObjectId, value); } }
        public ELockDataType LockObjectType { get { return lockObjectType; } set { SetPropertyValue(nameof(LockObjectType), ref lockObjectType, value); } }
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
            // Cleared through the field so the loading/saving guard cannot block it.
            updated = false;
        }
        public override void AfterConstruction()
        {
            base.AfterConstruction();
            // Seeds the delayed value for the getter's cast and flags the new lock for its first
            // stamp.
            TimeForUpdate = new DateTime();
            updated = true;
        }
        protected override void OnDeleting()
        {
            // Flags the deletion for the next stamping call.
            Updated = true;
        }
        #endregion
    }
}
