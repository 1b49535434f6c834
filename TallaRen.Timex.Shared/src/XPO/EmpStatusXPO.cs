/*
 * Stores an employee status record with four markers: Uvolen, a TipKorrektirovki reference and two
 * card-validity flags. Each of the four marker setters skips an equal value and otherwise raises a
 * non-persisted Updated flag. Creation and deletion raise the flag too, and SetChangingTimeIfNeed
 * turns it into a new TimeForUpdate before lowering it. Cvet is derived from the TipKorrektirovki
 * reference, and ToString builds a display line from the markers that are set.
 */
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.CommonClasses.Attributes.Notification;
using TallaRen.Timex.Shared.Interfaces;
using DevExpress.Xpo;
using System;
using TallaRen.Timex.Shared.CommonClasses.Attributes;
using System.Drawing;

namespace TallaRen.Timex.Shared.XPO
{
    [Notification(typeof(BaseNotificationProvider))]
    [DXDisplayName(typeof(EmpStatusXPO), "Timex", "EmployeeStatus")]
    [SDKClass(FriendlyName = "EmployeeStatus", FriendlyNameInPlural = "EmployeesStatuses"  , Property = PropertyGenerator.GetAllProperty)]
    public sealed class EmpStatusXPO : XPObject, IUpdatable
    {
        #region Fields

        private bool srokDeistviiaKartiIstek;
        private bool srokDeistviiaKartiIstekaet;
        private TipKorrektirovkiXPO tipKorrektirovki;
        /// <summary>
        /// Delayed backing store for TimeForUpdate, read from storage on first access.
        /// </summary>
        private readonly XPDelayedProperty timeForUpdate = new XPDelayedProperty();
        private bool updated;
        private bool uvolen;

        #endregion

        #region Constructors
        public EmpStatusXPO(Session session) : base(session) { }
        #endregion

        #region Properties

        [SDKProperty(FriendlyName = "IsFired")]
        [DXDisplayName(typeof(EmpStatusXPO), "Timex", "Uvolen")]
        public bool Uvolen
        {
            get { return uvolen; }
            set
            {
                if (uvolen == value)
                    return;

                SetPropertyValue(nameof(Uvolen), ref uvolen, value);
                Updated = true;
            }
        }
        [SDKProperty(FriendlyName = "AdjustmentType")]
        [DXDisplayName(typeof(EmpStatusXPO), "Timex", "TipKorrektirovki")]
        public TipKorrektirovkiXPO TipKorrektirovki
        {
            get { return tipKorrektirovki; }
            set
            {
                // An equal value returns early, so assigning the current reference again neither
                // dirties the property nor raises Updated.
                if (TipKorrektirovki == value)
                    return;

                SetPropertyValue(nameof(TipKorrektirovki), ref tipKorrektirovki, value);
                Updated = true;
            }
        }
        /// <summary>
        /// The SDK attribute marks this property read-only, while its setter still raises Updated
        /// on every real change, as SrokDeistviiaKartiIstekaet below does.
        /// </summary>
        [SDKProperty(FriendlyName = "IsCardExpired", IsReadOnlyProperty = true)]
        [DXDisplayName(typeof(EmpStatusXPO), "Timex", "SrokDeistviiaKartiIstek")]
        public bool SrokDeistviiaKartiIstek
        {
            get { return srokDeistviiaKartiIstek; }
            set
            {
                if (srokDeistviiaKartiIstek == value)
                    return;

                SetPropertyValue(nameof(SrokDeistviiaKartiIstek), ref srokDeistviiaKartiIstek, value);
                Updated = true;
            }
        }
        [SDKProperty(FriendlyName = "IsCardExpiring", IsReadOnlyProperty = true)]
        [DXDisplayName(typeof(EmpStatusXPO), "Timex", "SrokDeistviiaKartiIstekaet")]
        public bool SrokDeistviiaKartiIstekaet
        {
            get { return srokDeistviiaKartiIstekaet; }
            set
            {
                if (srokDeistviiaKartiIstekaet == value)
                    return;

                SetPropertyValue(nameof(SrokDeistviiaKartiIstekaet), ref srokDeistviiaKartiIstekaet, value);
                Updated = true;
            }
        }
        [Delayed(nameof(timeForUpdate), "Update", true)]
        public DateTime TimeForUpdate { get { return (DateTime)timeForUpdate.Value; } set { timeForUpdate.Value = value; } }

        [NonPersistent]
        private bool Updated { get { return updated; } set { if (IsSaving || IsLoading) return; updated = value; } }
        [NonPersistent]
        public Color? Cvet { get { return TipKorrektirovki?.Cvet; } }

        #endregion

        #region Public Methods

        public void SetChangingTimeIfNeed(DateTime changingTime)
        {
            if (!Updated)
                return;

            TimeForUpdate = changingTime;
            // Set through the field, bypassing the loading/saving guard, so the flag is always
            // lowered after stamping.
            updated = false;
        }
        public override void AfterConstruction()
        {
            base.AfterConstruction();
            // The default DateTime gives the delayed value something for the getter's cast, and
            // the raised flag makes the first stamping call record creation.
            TimeForUpdate = new DateTime();
            updated = true;
        }
        public override string ToString()
        {
            // Each marker gives its resource text or an empty string, and the four parts go to
            // JoinNonEmptyStrings with " | " as the separator. For example, with a
            // TipKorrektirovki named X and Uvolen set, the line holds the correction text followed
            // by (X), then the Uvolen text.
            return Extensions.JoinNonEmptyStrings(" | ", new[]
            {
                TipKorrektirovki != null ? $"{ResManager.Korrektirovka} ({TipKorrektirovki.Name})" : string.Empty,
                Uvolen ? ResManager.Uvolen : string.Empty,
                SrokDeistviiaKartiIstek ? ResManager.IstekSrokDeistviaKarti : string.Empty,
                SrokDeistviiaKartiIstekaet ? ResManager.SrokDeistviaKartiIstekaet : string.Empty
            });
        }

        protected override void OnDeleting()
        {
            // Flags the deletion so the next SetChangingTimeIfNeed stamps it.
            Updated = true;
        }
        #endregion
    }
}
