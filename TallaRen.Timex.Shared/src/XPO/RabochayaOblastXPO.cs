/*
 * Persistent working-area record with a name, comment, integration ID and string ID, plus
 * collections of areas, registration points and access categories. Edits to Comment, IntegrationID
 * or Name, and deletion, raise a private dirty flag, except while the object is saving or loading.
 * SetChangingTimeIfNeed later copies a caller-supplied time into the delayed TimeForUpdate
 * property and clears that flag. New objects get a fresh GUID string ID, a minimum TimeForUpdate
 * and a raised flag. New and loaded objects both hook the directed-areas collection, so its
 * changes are reported as a change of that property.
 */
using System;
using TallaRen.Timex.Shared.Audit;
using TallaRen.Timex.Shared.CommonClasses.Attributes;
using TallaRen.Timex.Shared.CommonClasses.Attributes.Notification;
using TallaRen.Timex.Shared.Interfaces;
using TallaRen.Timex.Shared.XPO.Operators;
using TallaRen.Timex.Shared.XPO.Source.History;
using TallaRen.Timex.Shared.XPO.Source.TochkiRegistracii;
using TallaRen.Timex.Shared.CommonClasses;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;

namespace TallaRen.Timex.Shared.XPO
{
    [Notification(typeof(BaseNotificationProvider))]
    [SDKClass(FriendlyName = "WorkingArea", FriendlyNameInPlural = "WorkingAreas")]
    [Log(true)]
    [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
    [DXDisplayName(typeof(RabochayaOblastXPO), "Timex", 		"RabochayaOblast")]
    public sealed class RabochayaOblastXPO : XPObject, IIdentifiable, IUpdatable
    {
        public RabochayaOblastXPO(Session session) : base(session) {}

        string comment;

        [DXDisplayName(typeof(RabochayaOblastXPO), "Timex", 		"Comment")]
        [DbType("NTEXT")]
        [SDKProperty]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        public string Comment
        {
            get { return comment; }
            set
            {
                // Equal values return early, so reassigning the same text does not mark the area
                // as changed; == compares strings by content, and two nulls count as equal.
                if (comment == value) return;
                SetPropertyValue(nameof(Comment), ref comment, value);
                // The flag goes through the guarded Updated setter, so assignments made during
                // save or load are not counted.
                Updated = true;
            }
        }

        
        private const string FriendlyNameInPlural = "WorkingAreas";

        string integrationID;

        [DXDisplayName(typeof(RabochayaOblastXPO), "Timex", 		"IntegrationID")]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [SDKProperty]
        public string IntegrationID
        {
            get
            {
                return integrationID;
            }
            set
            {
                // CompareOrdinal returns 0 for two nulls, and non-zero for null against an empty
                // string, so null and "" are treated as different values.
                if (string.CompareOrdinal(integrationID, value) == 0) return;
                SetPropertyValue(nameof(IntegrationID), ref integrationID, value);
                Updated = true;
            }
        }

        string name;

        [DXDisplayName(typeof(RabochayaOblastXPO), "Timex", 		"Nazvanie")]
        [SDKProperty]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        public string Name
        {
            get { return name; }
            set
            {
                if (name == value) return;
                SetPropertyValue(nameof(Name), ref name, value);
                Updated = true;
            }
        }

        [Association("RabochayaOblast-OblastiVixoda")]
        [Obsolete]
        [DXDisplayName(typeof(RabochayaOblastXPO), "Timex", 		"OblastiVixoda")]
        public XPCollection<OblastXPO> OblastiVixoda
        {
            get { return GetCollection<OblastXPO>(nameof(OblastiVixoda)); }
        }

        [Association("RabochayaOblast-OblastiVxoda")]
        [Obsolete]
        [DXDisplayName(typeof(RabochayaOblastXPO), "Timex", 		"OblastiVxoda")]
        public XPCollection<OblastXPO> OblastiVxoda
        {
            get { return GetCollection<OblastXPO>(nameof(OblastiVxoda)); }
        }

        [Association("RabochayaOblast-NapravlennyeOblasti")]
        [Aggregated]
        [DXDisplayName(typeof(RabochayaOblastXPO), "Timex", 		"NapravlennyeOblasti")]
        [SDKProperty(FriendlyName = "DirectedAreas")]
        public XPCollection<NapravlennayaOblastXPO> NapravlennyeOblasti
        {
            get { return GetCollection<NapravlennayaOblastXPO>(nameof(NapravlennyeOblasti)); }
        }

        [Association("RabochayaOblast-Vixod")]
        [Obsolete]
        [DXDisplayName(typeof(RabochayaOblastXPO), "Timex", 		"TochkiRegistraciiVixoda")]
        public XPCollection<TochkaRegistraciiXPO> TochkiRegistraciiVixoda
        {
            get { return GetCollection<TochkaRegistraciiXPO>(nameof(TochkiRegistraciiVixoda)); }
        }

        [Association("RabochayaOblast-Vxod")]
        [Obsolete]
        [DXDisplayName(typeof(RabochayaOblastXPO), "Timex", 		"TochkiRegistraciiVxoda")]
        public XPCollection<TochkaRegistraciiXPO> TochkiRegistraciiVxoda
        {
            get { return GetCollection<TochkaRegistraciiXPO>(nameof(TochkiRegistraciiVxoda)); }
        }

        /// <summary>
        /// Возвращает коллекцию Категорий прав доступа операторов, в которых даны права
        /// операторам на доступ в рабочую область или на получение с рабочей области инф-и.
        /// предоставляет возможность получить связанную с рабочей областью коллекцию категорий прав.
        /// </summary>
        [Association("WorkingAreasAccessCategories-WorkingAreas")]
        public XPCollection<WorkingAreasAccessCategoryXPO> WorkingAreasAccessCategories
        {
            get { return GetCollection<WorkingAreasAccessCategoryXPO>(nameof(WorkingAreasAccessCategories));}
        }

        /// <summary>
        /// The value is held in the timeForUpdate holder and fetched in the "Update" group on first
        /// access, not with the rest of the object.
        /// </summary>
        [DelayedAttribute(nameof(timeForUpdate), "Update", true)]
        public DateTime TimeForUpdate
        {
            // Unboxes whatever object the delayed holder has loaded.
            get { return (DateTime) timeForUpdate.Value; }
            set { timeForUpdate.Value = value; }
        }

        [NonPersistent]
        private bool Updated
        {
            get { return updated; }
            set
            {
                // Skipping the write while saving or loading keeps XPO's own field population from
                // marking the object as edited.
                if(IsSaving || IsLoading) return;
                updated = value;
            }
        }
        

        string id;

        [DXDisplayName(typeof(RabochayaOblastXPO), "Timex", 		"ID")]
        public string ID
        {
            get { return id; }
            // Unlike the other setters, assigning ID does not raise the dirty flag.
            set { SetPropertyValue(nameof(ID), ref id, value); }
        }

        /// <summary>
        /// Only stamps when the flag is up; for example, after Name changes, a call with t sets
        /// TimeForUpdate to t, and a second call with t2 leaves it at t.
        /// </summary>
        public void SetChangingTimeIfNeed(DateTime changingTime)
        {
            if (!Updated) return;
            TimeForUpdate = changingTime;
            // Writes the field directly, bypassing the IsSaving/IsLoading guard, so the flag
            // clears even if this runs during a save.
            updated = false;
        }

        protected override XPCollection<T> CreateCollection<T>(XPMemberInfo property)
        {
            // Every collection that GetCollection creates passes through
            // SetDeleteObjectOnRemoveIfNeeded with its member metadata, and that result is what
            // gets returned.
            return base.CreateCollection<T>(property).SetDeleteObjectOnRemoveIfNeeded(property);
        }

        public override void AfterConstruction()
        {
            base.AfterConstruction();
            SubscribeOnOblastiCollectionChanged();
            // AfterConstruction runs only for newly created objects, so loaded areas keep their
            // stored ID.
            ID = Guid.NewGuid().ToString();
            TimeForUpdate = DateTime.MinValue;
            // Set through the field so the flag is raised regardless of the save/load guard; the
            // first SetChangingTimeIfNeed call will then replace the MinValue placeholder.
            updated = true;
        }

        protected override void OnLoaded()
        {
            // Loaded objects skip AfterConstruction, so they need their own subscription here.
            SubscribeOnOblastiCollectionChanged();
            base.OnLoaded();
        }

        private void SubscribeOnOblastiCollectionChanged()
        {
            // Removing the handler before adding it leaves exactly one subscription if this runs
            // more than once.
            NapravlennyeOblasti.CollectionChanged -= OnOblastiCollectionChanged;
            NapravlennyeOblasti.CollectionChanged += OnOblastiCollectionChanged;
        }

        private void OnOblastiCollectionChanged(object sender, XPCollectionChangedEventArgs args)
        {
            // Adding or removing directed areas then reaches listeners of this object as a change
            // of NapravlennyeOblasti; it does not set the dirty flag.
            RaisePropertyChangedEvent(nameof(NapravlennyeOblasti));
        }

        public override string ToString()
        {
            // An area with no name is shown as an empty string.
            return Name ?? string.Empty;
        }

        readonly XPDelayedProperty timeForUpdate = new XPDelayedProperty();
        
        protected override void OnDeleting()
        {
            // Deletion counts as a change, so SetChangingTimeIfNeed will stamp a deleted area.
            Updated = true;
        }

        private bool updated;
    }
}
