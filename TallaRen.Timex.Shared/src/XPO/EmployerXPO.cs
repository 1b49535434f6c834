/*
 * Stores one employee as an XPO persistent object: personal, card, access, schedule and biometric
 * data, plus two nested property objects. Most setters return early on an unchanged value.
 * Otherwise they write through SetPropertyValue and raise the Updated flag, which
 * SetChangingTimeIfNeed later turns into a TimeForUpdate stamp before clearing it.
 * AfterConstruction builds the owned sub-objects, blank biometric slots and a GUID ID, and
 * OnLoaded wires handlers so that changes in Status and SagemProps surface on the employee. The
 * last-event fields only move forward in time through UpdateOblastIfNeed and
 * UpdateWorktimeTypeIfNeed. The Local properties query the session for the matching event to read
 * its source time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using TallaRen.ArmoGet.ArmoLib.LinqEx;
using TallaRen.Timex.Shared.Audit;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.CommonClasses.Attributes;
using TallaRen.Timex.Shared.CommonClasses.Attributes.Notification;
using TallaRen.Timex.Shared.Interfaces;
using TallaRen.Timex.Shared.XPO.Categories;
using TallaRen.Timex.Shared.XPO.Events.Oblast;
using TallaRen.Timex.Shared.XPO.Events.WorktimeEvents;
using TallaRen.Timex.Shared.XPO.SessionMarker;
using TallaRen.Timex.Shared.XPOExt;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// The class-level attributes attach notification, strong auditing and logging. SDKClass lists
    /// Delete, GetPack and Get in its Property flags. Per-property Audit attributes below choose
    /// Display, NotDisplay or NotSave for changed values.
    /// </summary>
    [Notification(typeof(BaseNotificationProvider))]
    [SDKClass(FriendlyName = "Employee", FriendlyNameInPlural = "Employees",
        Property = PropertyGenerator.DeleteProperty | PropertyGenerator.GetPackProperty | PropertyGenerator.GetProperty)]
    [StrongAudit]
    [Log(true)]
    [DXDisplayName(typeof (EmployerXPO), "Timex", "Employer")]
    public sealed class EmployerXPO : XPObject, IBigPropertyContain, IUpdatable, IIdentifiable
    {
        /// <summary>
        /// Four privilege names in a fixed order. The list is static, so one list is shared by
        /// every instance.
        /// </summary>
        public static readonly List<string> PrivilegeNames = new List<string>
        {
            "User",
            "Registrator",
            "Manager",
            "Supervisor"
        };

        private const string FriendlyNameInPlural = "Employees";
        /// <summary>
        /// Holders for the four delayed members. Each Delayed attribute below refers to one of
        /// these fields by name, so a value is fetched only when its property is first read. A
        /// field and the attribute that names it must be renamed together.
        /// </summary>
        private readonly XPDelayedProperty customPicture1 = new XPDelayedProperty();
        private readonly XPDelayedProperty hirschProps = new XPDelayedProperty();
        private readonly XPDelayedProperty photo = new XPDelayedProperty();
        private readonly XPDelayedProperty timeForUpdate = new XPDelayedProperty();

        /// <summary>
        /// Backing fields. Most properties write them through SetPropertyValue so that XPO sees the
        /// change. The setters of oblast and worktimeType assign their fields directly.
        /// </summary>
        private int additionalCardNumber;
        private string address;
        private BadgeLayoutXPO badgeLayout;
        private string birthdayPlace;
        private ulong cardNumber;
        private DateTime? cardValidEndDate;
        private DateTime? cardValidStartDate;
        private string comment;
        private CompanyXPO company;
        private string customField1;
        private string customField2;
        private string customField3;
        private string customField4;
        private string customField5;
        private string customField6;
        private ImageXPO customPicture;
        private DateTime? denRojdeniya;
        private PostXPO doljnost;
        private DriverLicenseXPO driverLicense;
        private string email;
        private ImageXPO employerPhoto;
        private string externalSystemID;
        private FaceTemplateXPO faceTemplate;
        private Gender gender;
        private GrafikRabotiXPO grafik;
        private GruppaKontrolnixTochekXPO gruppaKontrolnixTochek;
        private bool hasPhoto;
        private string homePhone;
        private string id;
        private string integrationID;
        private bool isGuard;
        private EAdjustmentType? lastAdjustmentType;
        private string lastName;
        private string midName;
        private string mobilePhone;
        private string name;
        private string nationality;

        private OblastXPO oblast;
        private RabochayaOblastXPO oblastDostupa;
        private DepartmentXPO otdel;
        private PassportXPO passport;

        private string password;
        private int pin;
        private DateTime? prinyatNaRabotu;
        private DevicePrivileges privilege;
        private SagemGruppaDostupaXPO sagemGruppaDostupa;
        private SagemEmpProperties sagemProps;
        private EmpStatusXPO status;
        private string tableNumber;
        private DateTime? timeLastAdjustmentUTC;
        private DateTime? timeLastVhodVOblastEvent;
        private DateTime? timeLastVhodVOblastEventUTC;
        private DateTime? timeLastWorktimeEvent;
        private DateTime? timeLastWorktimeEventUTC;
        private bool updated;
        private UrovenDostupaXPO urovenDostupa;
        private DateTime? uvolen;
        private VehicleXPO vehicle;
        private string workPhone;
        private WorktimeEvent2XPO.EEventType? worktimeType;

        /// <summary>
        /// XPO uses this constructor both when loading a row and when creating an object. Setup for
        /// new objects lives in AfterConstruction, which XPO runs only for objects created in code.
        /// </summary>
        public EmployerXPO(Session session) : base(session) { }

        /// <summary>
        /// Pending-change flag: setters raise it and SetChangingTimeIfNeed consumes it. It is not
        /// persisted, so after a reload it starts false.
        /// </summary>
        [NonPersistent]
        public bool Updated
        {
            get { return updated; }
            set
            {
                // Writes made during XPO's own load or save are dropped, so filling the object
                // from the database or saving it does not mark it changed. SetChangingTimeIfNeed
                // and AfterConstruction write the field directly and bypass this guard.
                if (IsSaving ||
                    IsLoading) return;
                updated = value;
            }
        }

        [SDKProperty]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "SystemID")]
        public string ExternalSystemID
        {
            get { return externalSystemID; }
            set
            {
                // The equality check returns before SetPropertyValue, so assigning the current
                // value neither notifies nor sets Updated. Most setters below follow this same
                // pattern.
                if (externalSystemID == value) return;
                SetPropertyValue(nameof(ExternalSystemID), ref externalSystemID, value);
                Updated = true;
            }
        }

        [DXDisplayName(typeof (EmployerXPO), "Timex", "ID")]
        public string ID
        {
            get { return id; }
            set
            {
                // Unlike most setters, this one does not set Updated. AfterConstruction fills it
                // with a fresh GUID string.
                if (ID == value) return;
                SetPropertyValue(nameof(ID), ref id, value);
            }
        }

        /// <summary>
        /// Turns a pending change into a timestamp. When Updated is set, the given time goes into
        /// the delayed TimeForUpdate and the flag is cleared. A second call without a new change
        /// does nothing, so the first time passed after a change is the one kept.
        /// </summary>
        public void SetChangingTimeIfNeed(DateTime changingTime)
        {
            if (!Updated)
                return;
            TimeForUpdate = changingTime;
            // Cleared through the field so that the IsSaving/IsLoading guard in the setter cannot
            // block the reset.
            updated = false;
        }

        /// <summary>
        /// Flags the object as changed when it is deleted, so a following SetChangingTimeIfNeed
        /// stamps TimeForUpdate. If this runs while IsSaving or IsLoading is true, the setter guard
        /// drops the flag.
        /// </summary>
        protected override void OnDeleting()
        {
            Updated = true;
        }

        protected override void OnLoading()
        {
            // Reset before XPO fills the fields, so after a reload the flag turns true again only
            // once a delayed image is read.
            IsBigPropertyLoaded = false;
            base.OnLoading();
        }

        /// <summary>
        /// Attaches handlers to the owned Status and SagemProps after load. Objects built by
        /// AfterConstruction get these handlers only when they are next loaded.
        /// </summary>
        protected override void OnLoaded()
        {
            base.OnLoaded();
            if (Status != null)
            {
                // Removing the handler before adding it keeps exactly one subscription if OnLoaded
                // runs again for the same Status instance.
                Status.Changed -= StatusChanged;
                Status.Changed += StatusChanged;
            }
            if (SagemProps != null)
            {
                SagemProps.Changed -= SagemPropsChanged;
                SagemProps.Changed += SagemPropsChanged;
            }
        }

        /// <summary>
        /// Creates blank biometric slots. There are ten FingerPrintXPO per algorithm version for
        /// ZK9 and ZK10, 20 items with Index 0 to 9 in each version, and ten VeinTemplateXPO with
        /// Index 0 to 9. Each item is added through its association collection, which links it to
        /// this employee.
        /// </summary>
        private void CreateEmptyFingersTemplates()
        {
            new[]
            {
                FingerPrintType.ZK9,
                FingerPrintType.ZK10
            }
                .ForEach(algoVersion =>
                    Enumerable.Range(0, 10)
                        .Select(index => new FingerPrintXPO(Session)
                        {
                            Index = index,
                            AlgoVersion = algoVersion
                        })
                        .ForEach(item => FingerPrints.Add(item)));

            Enumerable.Range(0, 10)
                .Select(index => new VeinTemplateXPO(Session)
                {
                    Index = index
                })
                .ForEach(item => VeinsTemplates.Add(item));
        }

        /// <summary>
        /// Sets up a newly created employee: each owned sub-object is created in this session and
        /// card validity starts at the current local time. TimeForUpdate is set to default DateTime
        /// so that its unboxing getter has a value. Blank fingerprint and vein slots are added and
        /// a GUID ID is assigned.
        /// </summary>
        public override void AfterConstruction()
        {
            base.AfterConstruction();
            Vehicle = new VehicleXPO(Session);
            HirschProps = new HirschEmpProperties(Session);
            SagemProps = new SagemEmpProperties(Session);
            Passport = new PassportXPO(Session);
            DriverLicense = new DriverLicenseXPO(Session);
            FaceTemplate = new FaceTemplateXPO(Session);
            Status = new EmpStatusXPO(Session);
            CardValidStartDate = DateTime.Now;
            TimeForUpdate = new DateTime();
            Gender = Gender.None;
            EmployerPhoto = new ImageXPO(Session);
            CustomPicture = new ImageXPO(Session);
            CreateEmptyFingersTemplates();
            ID = Guid.NewGuid().ToString();
            // InTransaction also matches badge layouts created or changed in this session but not
            // yet committed. If no layout has IsDefault set, FindObject returns null and
            // BadgeLayout stays null.
            BadgeLayout = Session.FindObject<BadgeLayoutXPO>(PersistentCriteriaEvaluationBehavior.InTransaction, new BinaryOperator(nameof(BadgeLayoutXPO.IsDefault), true));
            // Set through the field so the new object is always flagged, whichever setters above
            // raised Updated.
            updated = true;
        }

        /// <summary>
        /// Public way to flag the object and raise a general change notification for changes that
        /// the setters here do not see. It does not write TimeForUpdate itself.
        /// </summary>
        public void PropertyChanged()
        {
            Updated = true;
            OnChanged();
        }

        /// <summary>
        /// Returns FIO, or an empty string when FIO is null.
        /// </summary>
        public override string ToString()
        {
            return FIO ?? string.Empty;
        }

        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "AdditionalCard")]
        public int AdditionalCardNumber
        {
            get { return additionalCardNumber; }
            set
            {
                // There is no equality check and no Updated, so a change to this number alone is
                // not stamped by SetChangingTimeIfNeed.
                SetPropertyValue(nameof(AdditionalCardNumber), ref additionalCardNumber, value);
            }
        }

        [Size(SizeAttribute.Unlimited)]
        [SDKProperty]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "Address")]
        public string Address
        {
            get { return address; }
            set
            {
                if (address == value) return;
                SetPropertyValue(nameof(Address), ref address, value);
                Updated = true;
            }
        }

        [SDKProperty]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "IsGuard")]
        public bool IsGuard
        {
            get { return isGuard; }
            set
            {
                if (isGuard == value) return;
                SetPropertyValue(nameof(IsGuard), ref isGuard, value);
                Updated = true;
            }
        }

        [SDKProperty]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "BirthdayPlace")]
        public string BirthdayPlace
        {
            get { return birthdayPlace; }
            set
            {
                if (birthdayPlace == value) return;
                SetPropertyValue(nameof(BirthdayPlace), ref birthdayPlace, value);
                Updated = true;
            }
        }

        [SDKProperty]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "MainCard")]
        public ulong CardNumber
        {
            get { return cardNumber; }
            set
            {
                // Card codes are unsigned 64-bit values, and an unchanged number returns early
                // like the other setters.
                if (cardNumber == value) return;
                SetPropertyValue(nameof(CardNumber), ref cardNumber, value);
                Updated = true;
            }
        }

        /// <summary>
        /// Computed from cardNumber by Card.CalculateCardCode on every read and never stored. It
        /// has no change notification of its own, so bindings see it change only through
        /// CardNumber.
        /// </summary>
        [NonPersistent]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "CardCode")]
        public ulong? CardCode
        {
            get { return Card.CalculateCardCode(cardNumber); }
        }

        /// <summary>
        /// Derived from cardNumber in the same way as CardCode, through Card.CalculateSiteCode.
        /// </summary>
        [NonPersistent]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "SiteCode")]
        public ulong? SiteCode
        {
            get { return Card.CalculateSiteCode(cardNumber); }
        }

        public BadgeLayoutXPO BadgeLayout
        {
            get { return badgeLayout; }
            set
            {
                if (badgeLayout == value) return;
                SetPropertyValue(nameof(BadgeLayout), ref badgeLayout, value);
                Updated = true;
            }
        }

        [SDKProperty]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "CardValidEndDate")]
        public DateTime? CardValidEndDate
        {
            get { return cardValidEndDate; }
            set
            {
                // Nullable comparison: null equals null, so clearing an already empty date is a
                // no-op.
                if (cardValidEndDate == value) return;
                SetPropertyValue(nameof(CardValidEndDate), ref cardValidEndDate, value);
                Updated = true;
            }
        }

        [SDKProperty]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "CardValidStartDate")]
        public DateTime? CardValidStartDate
        {
            get { return cardValidStartDate; }
            set
            {
                if (cardValidStartDate == value) return;
                SetPropertyValue(nameof(CardValidStartDate), ref cardValidStartDate, value);
                Updated = true;
            }
        }

        /// <summary>
        /// Obsolete association kept alongside CategoriesBase. Both collections are created on
        /// first access through GetCollection and CreateCollection.
        /// </summary>
        [Obsolete]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [Association("Categories-Emploee")]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "Categories")]
        public XPCollection<CategoryXPO> Categories
        {
            get { return GetCollection<CategoryXPO>(nameof(Categories)); }
        }

        [Association("CategoriesBase-Employees")]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "Categories")]
        public XPCollection<CategoryBaseXPO> CategoriesBase
        {
            get { return GetCollection<CategoryBaseXPO>(nameof(CategoriesBase)); }
        }

        /// <summary>
        /// Stored as NTEXT. Like AdditionalCardNumber, it has no equality check and does not set
        /// Updated.
        /// </summary>
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [DbType("NTEXT")]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "Comment")]
        public string Comment
        {
            get { return comment; }
            set { SetPropertyValue(nameof(Comment), ref comment, value); }
        }

        [SDKProperty(IsReadOnlyProperty = true)]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "Company")]
        public CompanyXPO Company
        {
            get { return company; }
            set
            {
                if (company == value) return;
                // Outside load and save, a change of company drops a department that belongs to a
                // different company. With Otdel in company A, setting Company to B clears Otdel
                // first, and that setter raises Updated too. During load the stored pair is
                // accepted as it is.
                if (!IsLoading && !IsSaving && Otdel != null && Otdel.Company != value)
                    Otdel = null;
                SetPropertyValue(nameof(Company), ref company, value);
                Updated = true;
            }
        }

        /// <summary>
        /// The dated schedule in effect today. Entries are sorted by BeginningDate, and the last
        /// one starting on or before DateTime.Today wins. With entries starting 90, 40 and 10 days
        /// ago and one starting tomorrow, the 10-day-old entry is returned. With no entries, or
        /// only future ones, the result is null. It is recomputed and re-sorted on every read.
        /// </summary>
        [NonPersistent]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "CurrentGrafik")]
        public GrafikSDatoyNachalaXPO CurrentGrafik
        {
            get
            {
                return GrafikiSDatoyNachala.Count != 0
                ? GrafikiSDatoyNachala.OrderBy(graf => graf.BeginningDate)
                        .LastOrDefault(g => g.BeginningDate <= DateTime.Today)
                    : null;
            }
        }

        /// <summary>
        /// The owned status object has a private setter, so it is only created in AfterConstruction
        /// or filled by XPO on load. OnLoaded listens to it for Reset changes.
        /// </summary>
        [Aggregated]
        [Persistent]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "Status")]
        public EmpStatusXPO Status
        {
            get { return status; }
            private set { SetPropertyValue(nameof(Status), ref status, value); }
        }

        [Obsolete]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "TimeLastWorktimeEvent")]
        public DateTime? TimeLastWorktimeEvent
        {
            get { return timeLastWorktimeEvent; }
            set { SetPropertyValue(nameof(TimeLastWorktimeEvent), ref timeLastWorktimeEvent, value); }
        }

        /// <summary>
        /// UTC time of the newest non-Timestamp worktime event accepted by
        /// UpdateWorktimeTypeIfNeed. Together with WorktimeType, it is the key that
        /// TimeLastWorktimeEventLocal looks up.
        /// </summary>
        [DXDisplayName(typeof (EmployerXPO), "Timex", "TimeLastWorktimeEventUTC")]
        public DateTime? TimeLastWorktimeEventUTC
        {
            get { return timeLastWorktimeEventUTC; }
            set
            {
                if (timeLastWorktimeEventUTC == value) return;
                SetPropertyValue(nameof(TimeLastWorktimeEventUTC), ref timeLastWorktimeEventUTC, value);
                Updated = true;
            }
        }

        /// <summary>
        /// Looks up the event with this employee, the stored UTC time and the stored type, and
        /// returns that event's TimeSource. The result is null when either stored value is missing
        /// or no event matches. Each read runs a session query.
        /// </summary>
        [NonPersistent]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "TimeLastWorktimeEventLocal")]
        public DateTime? TimeLastWorktimeEventLocal
        {
            get
            {
                return
                    WorktimeType.HasValue && TimeLastWorktimeEventUTC.HasValue
                        ? Session.FindObject<WorktimeEvent2XPO>(new BinaryOperator("TimeUTC", TimeLastWorktimeEventUTC)
                                                                & new BinaryOperator("Employer", this)
                                                                & new BinaryOperator("EventType", WorktimeType))
                            .IfNotNull(item => new DateTime?(item.TimeSource))
                        : null;
            }
        }

        [DXDisplayName(typeof (EmployerXPO), "Timex", "WorktimeType")]
        public WorktimeEvent2XPO.EEventType? WorktimeType
        {
            get { return worktimeType; }
            set
            {
                if (worktimeType == value) return;
                // Assigned to the field directly, so SetPropertyValue raises no property change
                // notification for WorktimeType. Only Updated is set.
                worktimeType = value;
                Updated = true;
            }
        }

        [Obsolete]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "TimeLastVhodVOblastEvent")]
        public DateTime? TimeLastVhodVOblastEvent
        {
            get { return timeLastVhodVOblastEvent; }
            set { SetPropertyValue(nameof(TimeLastVhodVOblastEvent), ref timeLastVhodVOblastEvent, value); }
        }

        /// <summary>
        /// UTC time of the newest event accepted by UpdateOblastIfNeed. It is used together with
        /// Oblast as the lookup key below.
        /// </summary>
        [DXDisplayName(typeof (EmployerXPO), "Timex", "TimeLastVhodVOblastEventUTC")]
        public DateTime? TimeLastVhodVOblastEventUTC
        {
            get { return timeLastVhodVOblastEventUTC; }
            set
            {
                if (timeLastVhodVOblastEventUTC == value) return;
                SetPropertyValue(nameof(TimeLastVhodVOblastEventUTC), ref timeLastVhodVOblastEventUTC, value);
                Updated = true;
            }
        }

        /// <summary>
        /// Same lookup as TimeLastWorktimeEventLocal, matching on Oblast instead of the event type.
        /// The result is null if Oblast or the UTC time is unset, or if no event matches.
        /// </summary>
        [NonPersistent]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "TimeLastVhodVOblastEventLocal")]
        public DateTime? TimeLastVhodVOblastEventLocal
        {
            get
            {
                return Oblast != null && TimeLastVhodVOblastEventUTC.HasValue
                    ? Session.FindObject<VhodVOblastEvent1XPO>(new BinaryOperator(nameof(VhodVOblastEvent1XPO.TimeUTC), TimeLastVhodVOblastEventUTC)
                                                               & new BinaryOperator(nameof(VhodVOblastEvent1XPO.Employer), this)
                                                               & new BinaryOperator(nameof(VhodVOblastEvent1XPO.Oblast), Oblast))
                        .IfNotNull(item => new DateTime?(item.TimeSource))
                    : null;
            }
        }

        [DXDisplayName(typeof (EmployerXPO), "Timex", "Oblast")]
        public OblastXPO Oblast
        {
            get { return oblast; }
            set
            {
                if (Oblast == value) return;
                // Assigned to the field directly, like WorktimeType, so only Updated marks the
                // change.
                oblast = value;
                Updated = true;
            }
        }

        /// <summary>
        /// CustomField1 to CustomField6 behave alike: audited with values shown, exposed to the
        /// SDK, and raising Updated on a real change.
        /// </summary>
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [SDKProperty]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "CustomField1")]
        public string CustomField1
        {
            get { return customField1; }
            set
            {
                if (customField1 == value) return;
                SetPropertyValue(nameof(CustomField1), ref customField1, value);
                Updated = true;
            }
        }

        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [SDKProperty]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "CustomField2")]
        public string CustomField2
        {
            get { return customField2; }
            set
            {
                if (customField2 == value) return;
                SetPropertyValue(nameof(CustomField2), ref customField2, value);
                Updated = true;
            }
        }

        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [SDKProperty]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "CustomField3")]
        public string CustomField3
        {
            get { return customField3; }
            set
            {
                if (customField3 == value) return;
                SetPropertyValue(nameof(CustomField3), ref customField3, value);
                Updated = true;
            }
        }

        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [SDKProperty]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "CustomField4")]
        public string CustomField4
        {
            get { return customField4; }
            set
            {
                if (customField4 == value) return;
                SetPropertyValue(nameof(CustomField4), ref customField4, value);
                Updated = true;
            }
        }

        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [SDKProperty]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "CustomField5")]
        public string CustomField5
        {
            get { return customField5; }
            set
            {
                if (customField5 == value) return;
                SetPropertyValue(nameof(CustomField5), ref customField5, value);
                Updated = true;
            }
        }

        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [SDKProperty]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "CustomField6")]
        public string CustomField6
        {
            get { return customField6; }
            set
            {
                if (customField6 == value) return;
                SetPropertyValue(nameof(CustomField6), ref customField6, value);
                Updated = true;
            }
        }

        /// <summary>
        /// Obsolete image kept in a delayed holder and converted by ImageValueConverter. A non-null
        /// read sets IsBigPropertyLoaded.
        /// </summary>
        [Audit(AuditAttribute.EChangedValuesBehavior.NotSave)]
        [Delayed("customPicture1", "CustomPicture1"), ValueConverter(typeof (ImageValueConverter))]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "GraficField1")]
        [Obsolete]
        public Image CustomPicture1
        {
            get
            {
                var result = (Image) customPicture1.Value;
                if (result != null) IsBigPropertyLoaded = true;
                return result;
            }
            set
            {
                // The comparison goes through the getter, so an assignment loads the stored image
                // first. Image has no == overload, so a different but equal Image instance still
                // counts as a change. This setter does not set Updated.
                if (CustomPicture1 == value) return;
                customPicture1.Value = value;
                OnChanged("CustomPicture1");
            }
        }

        /// <summary>
        /// Current owned image for the same display slot as CustomPicture1. AfterConstruction
        /// creates it empty, and its audit setting is NotSave.
        /// </summary>
        [Aggregated]
        [Audit(AuditAttribute.EChangedValuesBehavior.NotSave)]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "GraficField1")]
        public ImageXPO CustomPicture
        {
            get { return customPicture; }
            set
            {
                if (CustomPicture == value) return;
                SetPropertyValue(nameof(CustomPicture), ref customPicture, value);
                Updated = true;
            }
        }

        [SDKProperty(FriendlyName = "Birthday")]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "DenRojdeniya")]
        public DateTime? DenRojdeniya
        {
            get { return denRojdeniya; }
            set
            {
                if (denRojdeniya == value) return;
                SetPropertyValue(nameof(DenRojdeniya), ref denRojdeniya, value);
                Updated = true;
            }
        }

        [SDKProperty(FriendlyName = "Post")]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "Doljnost")]
        public PostXPO Doljnost
        {
            get { return doljnost; }
            set
            {
                if (Doljnost == value) return;
                SetPropertyValue(nameof(Doljnost), ref doljnost, value);
                Updated = true;
            }
        }

        /// <summary>
        /// The owned face template has a private setter and is created in AfterConstruction.
        /// HasFaceTemplate dereferences it without a null check, so it must stay assigned.
        /// </summary>
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [Aggregated]
        [Persistent]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "FaceTemplate")]
        public FaceTemplateXPO FaceTemplate
        {
            get { return faceTemplate; }
            private set { SetPropertyValue(nameof(FaceTemplate), ref faceTemplate, value); }
        }

        [SDKProperty(IsReadOnlyProperty = true)]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [Aggregated]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "Vehicle")]
        public VehicleXPO Vehicle
        {
            get { return vehicle; }
            // The Vehicle, DriverLicense and Passport setters have no equality check and do not
            // set Updated. Each object is created empty in AfterConstruction.
            set { SetPropertyValue(nameof(Vehicle), ref vehicle, value); }
        }

        [Audit(AuditAttribute.EChangedValuesBehavior.NotDisplay)]
        [Aggregated]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "DriverLicense")]
        public DriverLicenseXPO DriverLicense
        {
            get { return driverLicense; }
            set { SetPropertyValue(nameof(DriverLicense), ref driverLicense, value); }
        }

        [SDKProperty]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "Email")]
        public string Email
        {
            get { return email; }
            set
            {
                // An ordinal string.Equals gives the same result as == on strings, so these
                // setters behave like the ones using ==. The CompareOrdinal check in IntegrationID
                // is equivalent as well, including for nulls.
                if (string.Equals(email, value, StringComparison.Ordinal)) return;
                SetPropertyValue(nameof(Email), ref email, value);
                Updated = true;
            }
        }

        [NonPersistent]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "FIO")]
        public string FIO
        {
            // LastName, Name and MidName in that order, combined by Extensions.JoinNonEmptyStrings
            // with a single space separator. ToString returns this value.
            get { return Extensions.JoinNonEmptyStrings(" ", LastName, Name, MidName); }
        }

        /// <summary>
        /// Surname plus initials. Each initial is the first character of Name or MidName followed
        /// by a period; the first initial is preceded by a space and the second is not, and
        /// TrimStart removes any leading space. When every step applies, Doe, Jan and Lee give "Doe
        /// J.L.". A null or empty Name or MidName adds nothing for that part.
        /// </summary>
        [NonPersistent]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "FamiliyaPlusIniciali")]
        public string FamiliyaPlusIniciali
        {
            get
            {
                return new StringBuilder().Append((LastName))
                    .IfNotEmpty(
                        item => !string.IsNullOrEmpty(Name) ? item.AppendFormat(" {0}.", Name[0]) : item)
                    .IfNotEmpty(
                        item => !string.IsNullOrEmpty(MidName) ? item.AppendFormat("{0}.", MidName[0]) : item)
                    .ToString()
                    .TrimStart();
            }
        }

        /// <summary>
        /// Owned fingerprint slots, 20 blank ones after construction. Removal handling comes from
        /// the CreateCollection override below.
        /// </summary>
        [Aggregated]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [Association("EmployerXPO-FingerPrint")]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "FingerPrintsFull")]
        public XPCollection<FingerPrintXPO> FingerPrints
        {
            get { return GetCollection<FingerPrintXPO>(nameof(FingerPrints)); }
        }

        /// <summary>
        /// Owned vein template slots, ten blank ones after construction.
        /// </summary>
        [Aggregated]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [Association("EmployerXPO-VeinsTemplates")]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "FingersVeinsFull")]
        public XPCollection<VeinTemplateXPO> VeinsTemplates
        {
            get { return GetCollection<VeinTemplateXPO>(nameof(VeinsTemplates)); }
        }

        [SDKProperty]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "Gender")]
        public Gender Gender
        {
            get { return gender; }
            set
            {
                if (gender == value) return;
                SetPropertyValue(nameof(Gender), ref gender, value);
                Updated = true;
            }
        }

        [Obsolete]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "GrafikRaboti")]
        public GrafikRabotiXPO Grafik
        {
            get { return grafik; }
            set
            {
                if (Grafik == value) return;
                SetPropertyValue(nameof(Grafik), ref grafik, value);
            }
        }

        /// <summary>
        /// Dated schedule entries owned by this employee. CurrentGrafik and IsCurrentGrafikExists
        /// choose among them by BeginningDate.
        /// </summary>
        [SDKProperty(FriendlyName = "SchedulesWithStartDate")]
        [Aggregated]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [Association("Emp-GrafikiSDatoyNachala")]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "GrafikiRaboti")]
        public XPCollection<GrafikSDatoyNachalaXPO> GrafikiSDatoyNachala
        {
            get { return GetCollection<GrafikSDatoyNachalaXPO>(nameof(GrafikiSDatoyNachala)); }
        }

        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "GruppaKontrolnixTochek")]
        public GruppaKontrolnixTochekXPO GruppaKontrolnixTochek
        {
            get { return gruppaKontrolnixTochek; }
            set
            {
                // Written without an equality check of its own and without Updated.
                SetPropertyValue(nameof(GruppaKontrolnixTochek), ref gruppaKontrolnixTochek, value);
            }
        }

        [NonPersistent]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "HasFingerPrints")]
        public bool HasAnyFingerPrints
        {
            // True if any slot reports IsFingerPrint. Reading it loads the FingerPrints
            // collection, and the cast selects LINQ's Any over it.
            get { return ((IEnumerable<FingerPrintXPO>) FingerPrints).Any(fp => fp.IsFingerPrint); }
        }

        [NonPersistent]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "HasCode")]
        public bool HasPassword
        {
            // False for both a null and an empty Password.
            get { return !string.IsNullOrEmpty(Password); }
        }

        [NonPersistent]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "HasFaceTemplate")]
        public bool HasFaceTemplate
        {
            get { return FaceTemplate.IsFaceTemplate; }
        }

        /// <summary>
        /// Reference to the separate HirschEmpProperties object, held in a delayed holder so that
        /// it is loaded only when read. The setter has no equality check and does not set Updated.
        /// </summary>
        [Delayed("hirschProps", "HirschProps")]
        public HirschEmpProperties HirschProps
        {
            get { return (HirschEmpProperties) hirschProps.Value; }
            set { hirschProps.Value = value; }
        }

        [DXDisplayName(typeof (EmployerXPO), "Timex", "HomePhone")]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        public string HomePhone
        {
            get { return homePhone; }
            // No equality check and no Updated, so changes here are not stamped by
            // SetChangingTimeIfNeed.
            set { SetPropertyValue(nameof(HomePhone), ref homePhone, value); }
        }

        /// <summary>
        /// The SDK attribute marks IntegrationID as a key for get-by-integration lookups.
        /// </summary>
        [SDKProperty(IsGetByIntegrationId = true)]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "IntegrationID")]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        public string IntegrationID
        {
            get { return integrationID; }
            set
            {
                if (string.CompareOrdinal(integrationID, value) == 0) return;
                SetPropertyValue(nameof(IntegrationID), ref integrationID, value);
                Updated = true;
            }
        }

        [NonPersistent]
        public bool IsCurrentGrafikExists
        {
            // True only when today's dated entry exists and points at a schedule. It evaluates
            // CurrentGrafik, so it sorts the collection on every read.
            get { return CurrentGrafik?.Grafik != null; }
        }

        [SDKProperty]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "LastName")]
        public string LastName
        {
            get { return lastName; }
            set
            {
                if (string.Equals(lastName, value, StringComparison.Ordinal)) return;
                SetPropertyValue(nameof(LastName), ref lastName, value);
                Updated = true;
            }
        }

        [SDKProperty]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "MidName")]
        public string MidName
        {
            get { return midName; }
            set
            {
                if (string.Equals(midName, value, StringComparison.Ordinal)) return;
                SetPropertyValue(nameof(MidName), ref midName, value);
                Updated = true;
            }
        }

        [SDKProperty]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "MobilePhone")]
        public string MobilePhone
        {
            get { return mobilePhone; }
            set
            {
                if (mobilePhone == value) return;
                SetPropertyValue(nameof(MobilePhone), ref mobilePhone, value);
                Updated = true;
            }
        }

        [SDKProperty]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "FirstName")]
        public string Name
        {
            get { return name; }
            set
            {
                // Compares through the Name getter instead of the field, which gives the same
                // value.
                if (string.Equals(Name, value, StringComparison.Ordinal)) return;
                SetPropertyValue(nameof(Name), ref name, value);
                Updated = true;
            }
        }

        [SDKProperty]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "Nationality")]
        public string Nationality
        {
            get { return nationality; }
            set
            {
                if (nationality == value) return;
                SetPropertyValue(nameof(Nationality), ref nationality, value);
                Updated = true;
            }
        }

        [SDKProperty(FriendlyName = "AccessArea")]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "RabochayaOblast")]
        public RabochayaOblastXPO OblastDostupa
        {
            get { return oblastDostupa; }
            set
            {
                if (oblastDostupa == value) return;
                SetPropertyValue(nameof(OblastDostupa), ref oblastDostupa, value);
                Updated = true;
            }
        }

        /// <summary>
        /// Read-only in the SDK. The Company setter may clear it when the company changes.
        /// </summary>
        [SDKProperty(FriendlyName = "Department", IsReadOnlyProperty = true)]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "Otdel")]
        public DepartmentXPO Otdel
        {
            get { return otdel; }
            set
            {
                if (otdel == value) return;
                SetPropertyValue(nameof(Otdel), ref otdel, value);
                Updated = true;
            }
        }

        /// <summary>
        /// Obsolete association. Like every collection here, it is built through CreateCollection.
        /// </summary>
        [Obsolete]
        [Association("Emp-Otsutstviya")]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "Otsutstviya")]
        public XPCollection<OtsutstvieXPO> Otsutstviya
        {
            get { return GetCollection<OtsutstvieXPO>(nameof(Otsutstviya)); }
        }

        /// <summary>
        /// Owned adjustment records. Their removal handling also goes through CreateCollection.
        /// </summary>
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [Association("Emp-Korrektirovki")]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "Korrektirovki")]
        [Aggregated]
        public XPCollection<KorrektirovkaXPO> Korrektirovki
        {
            get { return GetCollection<KorrektirovkaXPO>(nameof(Korrektirovki)); }
        }

        [Audit(AuditAttribute.EChangedValuesBehavior.NotDisplay)]
        [Aggregated]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "Passport")]
        public PassportXPO Passport
        {
            get { return passport; }
            set { SetPropertyValue(nameof(Passport), ref passport, value); }
        }

        /// <summary>
        /// Its audit setting is NotSave, the same as for the image properties, and a real change
        /// raises Updated.
        /// </summary>
        [SDKProperty]
        [Audit(AuditAttribute.EChangedValuesBehavior.NotSave)]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "Password")]
        public string Password
        {
            get { return password; }
            set
            {
                if (string.Equals(password, value, StringComparison.Ordinal)) return;
                SetPropertyValue(nameof(Password), ref password, value);
                Updated = true;
            }
        }

        /// <summary>
        /// Current owned photo object. AfterConstruction creates it empty, and it is read-only in
        /// the SDK.
        /// </summary>
        [SDKProperty(FriendlyName = "Photo", IsReadOnlyProperty = true)]
        [Aggregated]
        [Audit(AuditAttribute.EChangedValuesBehavior.NotSave)]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "EmployerPhoto")]
        public ImageXPO EmployerPhoto
        {
            get { return employerPhoto; }
            set
            {
                if (EmployerPhoto == value) return;
                SetPropertyValue(nameof(EmployerPhoto), ref employerPhoto, value);
                Updated = true;
            }
        }

        /// <summary>
        /// Obsolete delayed image. It has the same load-on-read, IsBigPropertyLoaded and
        /// reference-comparison behaviour as CustomPicture1.
        /// </summary>
        [Delayed("photo", "Photo"), ValueConverter(typeof (ImageValueConverter))]
        [Audit(AuditAttribute.EChangedValuesBehavior.NotSave)]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "Photo")]
        [Obsolete]
        public Image Photo
        {
            get
            {
                var result = (Image) photo.Value;
                if (result != null) IsBigPropertyLoaded = true;
                return result;
            }
            set
            {
                if (Photo == value) return;
                photo.Value = value;
                OnChanged("Photo");
            }
        }

        /// <summary>
        /// Stored flag set by callers. The properties in this class do not change it when
        /// EmployerPhoto or Photo change.
        /// </summary>
        [DXDisplayName(typeof (EmployerXPO), "Timex", "HasPhoto")]
        public bool HasPhoto
        {
            get { return hasPhoto; }
            set { SetPropertyValue(nameof(HasPhoto), ref hasPhoto, value); }
        }

        [SDKProperty]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "Pin")]
        public int Pin
        {
            get { return pin; }
            set
            {
                if (pin == value) return;
                SetPropertyValue(nameof(Pin), ref pin, value);
                Updated = true;
            }
        }

        [SDKProperty(FriendlyName = "EmploymentDate")]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "Prinyat")]
        public DateTime? PrinyatNaRabotu
        {
            get { return prinyatNaRabotu; }
            set
            {
                if (prinyatNaRabotu == value) return;
                SetPropertyValue(nameof(PrinyatNaRabotu), ref prinyatNaRabotu, value);
                Updated = true;
            }
        }

        [SDKProperty(FriendlyName = "DeviceUserRole")]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "DostupKKontrolleru")]
        public DevicePrivileges Privilege
        {
            get { return privilege; }
            set
            {
                if (Privilege == value) return;
                SetPropertyValue(nameof(Privilege), ref privilege, value);
                Updated = true;
            }
        }

        /// <summary>
        /// Obsolete reference. Its setter does not set Updated.
        /// </summary>
        [Obsolete]
        public SagemGruppaDostupaXPO SagemGruppaDostupa
        {
            get { return sagemGruppaDostupa; }
            set { SetPropertyValue(nameof(SagemGruppaDostupa), ref sagemGruppaDostupa, value); }
        }

        /// <summary>
        /// Owned properties object. OnLoaded forwards its ID changes to this employee as a general
        /// change notification.
        /// </summary>
        [Aggregated]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "Sagem")]
        public SagemEmpProperties SagemProps
        {
            get { return sagemProps; }
            set { SetPropertyValue(nameof(SagemProps), ref sagemProps, value); }
        }

        [SDKProperty]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "TableNumber")]
        public string TableNumber
        {
            get { return tableNumber; }
            set
            {
                if (string.Equals(tableNumber, value, StringComparison.Ordinal)) return;
                SetPropertyValue(nameof(TableNumber), ref tableNumber, value);
                Updated = true;
            }
        }

        /// <summary>
        /// Change stamp written by SetChangingTimeIfNeed and kept in a delayed holder. The getter
        /// unboxes the holder's value, so it needs a value set or loaded first; AfterConstruction
        /// sets default DateTime for new objects.
        /// </summary>
        [Delayed("timeForUpdate", "Update", true)]
        public DateTime TimeForUpdate
        {
            get { return (DateTime) timeForUpdate.Value; }
            set { timeForUpdate.Value = value; }
        }

        [Obsolete]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "UrovenDostupa")]
        public UrovenDostupaXPO UrovenDostupa
        {
            get { return urovenDostupa; }
            set
            {
                // Obsolete single level, but unlike the other obsolete references it still raises
                // Updated on a real change.
                if (urovenDostupa == value) return;
                SetPropertyValue(nameof(UrovenDostupa), ref urovenDostupa, value);
                Updated = true;
            }
        }

        /// <summary>
        /// Access levels linked through the Employees-AccessLevels association, exposed to the SDK
        /// as AccessLevels.
        /// </summary>
        [SDKProperty(FriendlyName = "AccessLevels")]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "UrovniDostupa")]
        [Association("Employees-AccessLevels")]
        public XPCollection<UrovenDostupaXPO> AccessLevels
        {
            get { return GetCollection<UrovenDostupaXPO>(nameof(AccessLevels)); }
        }

        [SDKProperty(FriendlyName = "DismissalDate")]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "Uvolen")]
        public DateTime? Uvolen
        {
            get { return uvolen; }
            set
            {
                if (uvolen == value) return;
                SetPropertyValue(nameof(Uvolen), ref uvolen, value);
                Updated = true;
            }
        }

        [SDKProperty]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [DXDisplayName(typeof (EmployerXPO), "Timex", "WorkPhone")]
        public string WorkPhone
        {
            get { return workPhone; }
            set
            {
                if (workPhone == value) return;
                SetPropertyValue(nameof(WorkPhone), ref workPhone, value);
                Updated = true;
            }
        }

        /// <summary>
        /// Stored together with LastAdjustmentType. Both raise Updated on a real change.
        /// </summary>
        [DXDisplayName(typeof (EmployerXPO), "Timex", "TimeLastAdjustment")]
        public DateTime? TimeLastAdjustmentUTC
        {
            get { return timeLastAdjustmentUTC; }
            set
            {
                if (timeLastAdjustmentUTC == value) return;
                SetPropertyValue(nameof(TimeLastAdjustmentUTC), ref timeLastAdjustmentUTC, value);
                Updated = true;
            }
        }

        [DXDisplayName(typeof (EmployerXPO), "Timex", "LastAdjustmentType")]
        public EAdjustmentType? LastAdjustmentType
        {
            get { return lastAdjustmentType; }
            set
            {
                if (lastAdjustmentType == value) return;
                SetPropertyValue(nameof(LastAdjustmentType), ref lastAdjustmentType, value);
                Updated = true;
            }
        }

        /// <summary>
        /// Reset in OnLoading and set once CustomPicture1 or Photo returns a non-null image. Only
        /// this class can set it.
        /// </summary>
        [NonPersistent]
        public bool IsBigPropertyLoaded { get; private set; }

        /// <summary>
        /// Every collection this object creates passes through SetDeleteObjectOnRemoveIfNeeded with
        /// its member info. Removal handling for all associations is therefore decided in one
        /// place.
        /// </summary>
        protected override XPCollection<T> CreateCollection<T>(XPMemberInfo property)
        {
            return base.CreateCollection<T>(property).SetDeleteObjectOnRemoveIfNeeded(property);
        }

        /// <summary>
        /// Re-raises a Reset change on Status as a change of this employee's Status property, with
        /// arguments built by CreateChangeEventArgs. Other change reasons from Status are ignored.
        /// </summary>
        private void StatusChanged(object s, ObjectChangeEventArgs e)
        {
            if (e.Reason == ObjectChangeReason.Reset)
                RaiseChangeEvent(this.CreateChangeEventArgs(nameof(Status), e));
        }

        /// <summary>
        /// Only a PropertyChanged for ID on SagemProps is forwarded, as a parameterless OnChanged.
        /// Updated is not set on this path.
        /// </summary>
        private void SagemPropsChanged(object s, ObjectChangeEventArgs e)
        {
            if (e.Reason == ObjectChangeReason.PropertyChanged && e.PropertyName == "ID")
                OnChanged();
        }

        /// <summary>
        /// Moves the last-entry state forward only. Null events and events not strictly newer than
        /// the stored UTC time are ignored, because &amp;&amp; binds tighter than ||. With 10:00
        /// stored, events at 09:59 or 10:00 are skipped, while one at 10:01 stores its time and
        /// Oblast, and each of those setters raises Updated. With nothing stored, any non-null
        /// event is accepted.
        /// </summary>
        public void UpdateOblastIfNeed(VhodVOblastEvent1XPO vhodVOblast)
        {
            if (vhodVOblast == null ||
                TimeLastVhodVOblastEventUTC != null &&
                vhodVOblast.TimeUTC <= TimeLastVhodVOblastEventUTC) return;
            TimeLastVhodVOblastEventUTC = vhodVOblast.TimeUTC;
            Oblast = vhodVOblast.Oblast;
        }

        /// <summary>
        /// Same forward-only rule as UpdateOblastIfNeed, but Timestamp events are skipped whatever
        /// their time. WorktimeType and its UTC time therefore only ever take values from events of
        /// other types.
        /// </summary>
        public void UpdateWorktimeTypeIfNeed(WorktimeEvent2XPO ev)
        {
            if (ev == null ||
                ev.EventType == WorktimeEvent2XPO.EEventType.Timestamp ||
                TimeLastWorktimeEventUTC != null &&
                ev.TimeUTC <= TimeLastWorktimeEventUTC) return;
            TimeLastWorktimeEventUTC = ev.TimeUTC;
            WorktimeType = ev.EventType;
        }

        /// <summary>
        /// Separately persisted object holding only an integer ID. It is reached through the
        /// delayed HirschProps reference.
        /// </summary>
        public sealed class HirschEmpProperties : XPObject
        {
            private int id;

            public HirschEmpProperties(Session session) : base(session) { }

            public int ID
            {
                get { return id; }
                set { SetPropertyValue(nameof(ID), ref id, value); }
            }
        }

        /// <summary>
        /// Separately persisted object with two byte arrays, FirstFingerWablon and
        /// SecondFingerWablon, that XPO loads only when read. It also has an obsolete nullable ID,
        /// whose changes the owning employee forwards through SagemPropsChanged.
        /// </summary>
        public sealed class SagemEmpProperties : XPObject
        {
            private long? id;

            public SagemEmpProperties(Session session) : base(session) { }

            [Delayed]
            public byte[] FirstFingerWablon
            {
                // A Delayed attribute without a field name stores the value by property name,
                // through GetDelayedPropertyValue and SetDelayedPropertyValue.
                get { return GetDelayedPropertyValue<byte[]>(nameof(FirstFingerWablon)); }
                set { SetDelayedPropertyValue(nameof(FirstFingerWablon), value); }
            }

            [Obsolete]
            [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
            [DXDisplayName(typeof (SagemEmpProperties), "Timex", "ID")]
            public long? ID
            {
                get { return id; }
                set { SetPropertyValue(nameof(ID), ref id, value); }
            }

            [Delayed]
            public byte[] SecondFingerWablon
            {
                get { return GetDelayedPropertyValue<byte[]>(nameof(SecondFingerWablon)); }
                set { SetDelayedPropertyValue(nameof(SecondFingerWablon), value); }
            }
        }
    }
}
