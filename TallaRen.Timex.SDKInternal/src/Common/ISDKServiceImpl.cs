/*
 * Answers the SDK service calls directly from the XPO data store. Logon gets a session from the
 * user provider and registers it with the heartbeat checker. Every data call goes through Run,
 * which resolves the session's operator name and hands the work to the heartbeat checker; the
 * checker stamps the session and opens an audit unit of work for that operator. A session the
 * checker reports dead is logged out the same way as an explicit logout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.SDKInternal.Interfaces;
using TallaRen.Timex.SDKService.SDKClasses;
using TallaRen.Timex.Shared.Convertors;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPO.Source.TochkiRegistracii;

namespace TallaRen.Timex.SDKInternal.Common
{
    /// <summary>
    /// The SDK service answered in this process from the data store: each call checks the session, keeps it
    /// alive and runs on a unit of work of the session's user.
    /// </summary>
    public sealed class ISDKServiceImpl : ISDKService
    {
        private readonly ISdkUserProvider userProvider;
        private readonly IHeartBeatChecker heartBeatChecker;
        private readonly ICallbackProvider callbackProvider;

        public ISDKServiceImpl(ISdkUserProvider userProvider, IHeartBeatChecker heartBeatChecker, ICallbackProvider callbackProvider)
        {
            this.userProvider = userProvider;
            this.heartBeatChecker = heartBeatChecker;
            this.callbackProvider = callbackProvider;
            // The handler runs on the checker's timer thread.
            this.heartBeatChecker.OnDied += this.LogoutUser;
        }

        public string LogonUser(string userName, string password)
        {
            var session = this.userProvider.Logon(userName, password);
            this.heartBeatChecker.Update(session);
            return session;
        }

        public void LogoutUser(string session)
        {
            // The name has to be read before Logout drops the session. Callbacks are keyed by
            // operator name, so this removes every subscription of that operator, including ones
            // made from other sessions under the same name.
            var operatorName = this.userProvider.GetOperatorName(session);
            this.callbackProvider.Unsubscribe(operatorName);
            this.heartBeatChecker.Remove(session);
            this.userProvider.Logout(session);
        }

        public DateTime GetServerTimeUTC(string session) => this.Run(session, uow => uow.GetServerUTC());

        public LogicalTimeZone[] GetPackLogicalTimeZones(string session, int count, int skip, string criteria) =>
            this.GetPack<LogicalTimeZoneXPO, LogicalTimeZone>(session, count, skip, criteria, SDKClassessFactory.CreateLogicalTimeZone);

        public LogicalTimeZone[] GetLogicalTimeZones(string session, string[] ids) =>
            this.GetByIds<LogicalTimeZoneXPO, LogicalTimeZone>(session, ids, SDKClassessFactory.CreateLogicalTimeZone);

        public Calendar[] GetPackCalendars(string session, int count, int skip, string criteria) =>
            this.GetPack<CalendarXPO, Calendar>(session, count, skip, criteria, SDKClassessFactory.CreateCalendar);

        public RegistrationPoint[] GetPackRegistrationPoints(string session, int count, int skip, string criteria) =>
            this.GetPack<TochkaRegistraciiXPO, RegistrationPoint>(session, count, skip, criteria, SDKClassessFactory.CreateRegistrationPoint);

        public void RemoveRegistrationPoints(string session, string[] ids)
        {
            this.Run(session, uow =>
            {
                // The encoded keys are decoded to Oids, and each object found is deleted. All the
                // deletions go through a single CommitChangesWithConstraint, and the 0 only fills
                // Run's result type.
                uow.GetByIds<TochkaRegistraciiXPO>(ids.Select(item => item.Decode()), false).ForEach(item => item.Delete());
                uow.CommitChangesWithConstraint();
                return 0;
            });
        }

        public Employee[] GetPackEmployees(string session, int count, int skip, string criteria) =>
            this.GetPack<EmployerXPO, Employee>(session, count, skip, criteria, SDKClassessFactory.CreateEmployee);

        public VeinTemplate[] GetEmployeesVeinTemplates(string session, string[] employeeIds) =>
            this.Run(session, uow => uow.GetByIds<EmployerXPO>((employeeIds ?? new string[0]).Select(item => item.Decode()))
                .SelectMany(employee => employee.VeinsTemplates.Where(item => !string.IsNullOrEmpty(item.Template))
                    .Select(item => new VeinTemplate { EmployeeId = employeeIds.First(id => id.Decode() == employee.Oid), Index = item.Index, Template = item.Template }))
                .ToArray());

        /// <summary>
        /// The objects that fit the criteria text (null: all), by Oid, count of them (0: all) after skip.
        /// </summary>
        private TModel[] GetPack<TXpo, TModel>(string session, int count, int skip, string criteria, Func<TXpo, TModel> create)
            where TXpo : XPObject
        {
            // Sorting by Oid makes skip and count page over a fixed order: count 100 with skip 200
            // returns the objects in places 201 to 300. Criteria text that does not parse makes
            // CriteriaOperator.Parse throw.
            return this.Run(session, uow => new XPCollection<TXpo>(uow, criteria == null ? null : CriteriaOperator.Parse(criteria))
            {
                Sorting = new SortingCollection(new SortProperty("Oid", DevExpress.Xpo.DB.SortingDirection.Ascending)),
                SkipReturnedObjects = skip,
                TopReturnedObjects = count
            }.Select(create).ToArray());
        }

        /// <summary>
        /// The objects with these keys, deleted ones too (marked so).
        /// </summary>
        private TModel[] GetByIds<TXpo, TModel>(string session, IEnumerable<string> ids, Func<TXpo, TModel> create)
            where TXpo : XPObject
        {
            // A null ids list is treated as empty and gives an empty array.
            return this.Run(session, uow => uow.GetByIds<TXpo>((ids ?? new string[0]).Select(item => item.Decode())).Select(create).ToArray());
        }

        private T Run<T>(string session, Func<TimexUnitOfWork, T> func)
        {
            // Resolving the operator name comes before UpdateFunction, so if the user provider
            // throws for an unknown session, that session is never stamped alive.
            var operatorName = this.userProvider.GetOperatorName(session);
            return this.heartBeatChecker.UpdateFunction(session, operatorName, func);
        }
    }
}
