using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Xpo.Helpers;
using TallaRen.Timex.Common.Controllers;
using TallaRen.Timex.Shared.Audit;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.Interfaces;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPO.Categories;
using TallaRen.Timex.Shared.XPO.Events;
using TallaRen.Timex.Shared.XPO.ExternalSystems;
using TallaRen.Timex.Shared.XPO.Operation;
using TallaRen.Timex.Shared.XPO.Source.Operator;
using TallaRen.Timex.Shared.XPO.Source.TochkiRegistracii;

namespace TallaRen.Timex.Common.Others
{
    /// <summary>
    /// The product's unit of work on the data store: its controllers keep the objects of each kind at hand, and
    /// each commit stamps the changed objects with the server's time and notifies the observers of their kinds.
    /// An audit unit of work also writes who changed what to the log.
    /// </summary>
    public class TimexUnitOfWork : UnitOfWork
    {
        private static readonly object ConstraintLock = new object();

        private readonly Dictionary<Type, object> controllers = new Dictionary<Type, object>();

        /// <summary>
        /// The user whose changes an audit unit of work records; null for a plain one.
        /// </summary>
        public string AuditUserName { get; private set; }

        public EmployeesController ControllerEmployees => this.Controller(uow => new EmployeesController(uow));

        public XpoController<DepartmentXPO> ControllerDepartments => this.Controller<DepartmentXPO>();

        public XpoController<OblastXPO> ControllerAreas => this.Controller<OblastXPO>();

        public XpoController<RabochayaOblastXPO> ControllerWorkingAreas => this.Controller<RabochayaOblastXPO>();

        public XpoController<UrovenDostupaXPO> ControllerUrovniDostupa => this.Controller<UrovenDostupaXPO>();

        public XpoController<TochkaRegistraciiXPO> ControllerRegistrationPoints => this.Controller<TochkaRegistraciiXPO>();

        public OperationsController ControllerOperations => this.Controller(uow => new OperationsController(uow));

        public OperationTypesController ControllerOperationTypes => this.Controller(uow => new OperationTypesController(uow));

        public FiltersController ControllerFilters => this.Controller(uow => new FiltersController(uow));

        public RolesController ControllerRoles => this.Controller(uow => new RolesController(uow));

        public XpoController<TimexOperator2XPO> ControllerOperators => this.Controller<TimexOperator2XPO>();

        public XpoController<RazreshenieXPO> ControllerRazresheniy => this.Controller<RazreshenieXPO>();

        public XpoController<GrafikRabotiXPO> ControllerGrafikRaboti => this.Controller<GrafikRabotiXPO>();

        public XpoController<CategoryBaseXPO> ControllerGroupedCategories => this.Controller<CategoryBaseXPO>();

        public ExternalSystemObjectsController ControllerExternalSystemObjects => this.Controller(uow => new ExternalSystemObjectsController(uow));

        public ExternalSystemPluginController ControllerExternalSystemPlugin => this.Controller(uow => new ExternalSystemPluginController(uow));

        public RabochieStanciiController ControllerRabochieStancii => this.Controller(uow => new RabochieStanciiController(uow));

        public XpoController<ServiceXPO> ControllerServices => this.Controller<ServiceXPO>();

        public XpoController<LogicalTimeZoneXPO> ControllerTimexTimeZones => this.Controller<LogicalTimeZoneXPO>();

        /// <summary>
        /// A unit of work whose commits record, in the log, the user's changes to audited classes.
        /// </summary>
        public static TimexUnitOfWork CreateAuditTimexUnitOfWork(string userName)
        {
            return new TimexUnitOfWork { AuditUserName = userName };
        }

        /// <summary>
        /// Runs the action on a new audit unit of work of the user, disposed after it.
        /// </summary>
        public static void RunWithAuditUow(string userName, Action<TimexUnitOfWork> action)
        {
            using (var uow = CreateAuditTimexUnitOfWork(userName))
            {
                action(uow);
            }
        }

        /// <summary>
        /// The server's time in UTC: the store lives in this process, so this machine's clock.
        /// </summary>
        public DateTime GetServerUTC()
        {
            return DateTime.UtcNow;
        }

        /// <summary>
        /// Commits the changes as the events' unique constraint lets them: a new event that is stored already
        /// (the same UniqueKey), or twice among the new ones, is left out, and the rest is stored.
        /// </summary>
        public void CommitChangesWithConstraint()
        {
            lock (ConstraintLock)
            {
                var events = this.GetObjectsToSave().OfType<Event1XPO>().Where(this.IsNewObject).ToList();
                if (events.Count != 0)
                {
                    var times = events.Select(item => (object) item.TimeUTCV).Distinct().ToList();
                    var keys = new HashSet<string>(new XPCollection<Event1XPO>(this, new InOperator("TimeUTC", times)).Select(item => item.UniqueKey));
                    events.Where(item => !keys.Add(item.UniqueKey)).ToList().ForEach(this.Delete);
                }

                this.CommitChanges();
            }
        }

        public override void CommitTransaction()
        {
            var now = this.GetServerUTC();
            this.GetObjectsToSave().OfType<IUpdatable>().ToList().ForEach(item => item.SetChangingTimeIfNeed(now));
            var changed = this.GetObjectsToSave().OfType<XPObject>().ToList();
            base.CommitTransaction();
            if (this.AuditUserName != null)
            {
                changed.Where(item => item.GetType().IsDefined(typeof(AuditAttribute), true) || item.GetType().IsDefined(typeof(StrongAuditAttribute), true))
                    .ToList()
                    .ForEach(item => TimexLog.Application.LogMessage("Audit: {0} {1} {2} {3}", this.AuditUserName,
                        item.IsDeleted ? "deleted" : "changed", item.GetType().Name, item.Oid));
            }

            Notifications.Publish(changed);
        }

        /// <summary>
        /// The objects of the class with these Oids; deleted ones too unless selectDeleted is false.
        /// </summary>
        public List<T> GetByIds<T>(IEnumerable<int> ids, bool selectDeleted = true)
            where T : XPObject
        {
            return new XPCollection<T>(this, new InOperator("Oid", ids.Distinct().ToList())) { SelectDeleted = selectDeleted }.ToList();
        }

        /// <summary>
        /// The value of the (delayed) property of each object, read at once.
        /// </summary>
        public ObjectDictionary<object> LoadDelayedProperty(IList objects, Type classType, string propertyName)
        {
            var property = classType.GetProperty(propertyName);
            var values = new ObjectDictionary<object>();
            foreach (var item in objects)
            {
                values[item] = property.GetValue(item);
            }

            return values;
        }

        /// <summary>
        /// The database's encrypted id (DatabaseVersionXPO), or null when it has none.
        /// </summary>
        public string GetDatabaseId()
        {
            return this.FindObject<DatabaseVersionXPO>(null)?.DatabaseId;
        }

        /// <summary>
        /// The stored event type of that ID, or null.
        /// </summary>
        public EventTypeXPO GetEventTypeByID(string id)
        {
            return this.FindObject<EventTypeXPO>(PersistentCriteriaEvaluationBehavior.InTransaction, new BinaryOperator(nameof(EventTypeXPO.ID), id));
        }

        private XpoController<T> Controller<T>()
            where T : XPObject
        {
            return this.Controller(uow => new XpoController<T>(uow));
        }

        private TController Controller<TController>(Func<TimexUnitOfWork, TController> create)
        {
            if (!this.controllers.TryGetValue(typeof(TController), out var controller))
            {
                controller = create(this);
                this.controllers.Add(typeof(TController), controller);
            }

            return (TController) controller;
        }
    }
}
