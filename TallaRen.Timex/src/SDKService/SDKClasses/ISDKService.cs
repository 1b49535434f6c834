using System;
using System.ServiceModel;

namespace TallaRen.Timex.SDKService.SDKClasses
{
    /// <summary>
    /// The SDK service of the product's server, as the plugins call it. Every call but LogonUser takes the
    /// session that LogonUser gave; GetPack* calls return count objects after skipping skip (count 0: all)
    /// that fit the criteria text (null: all).
    /// </summary>
    [ServiceContract(Namespace = "http://tempuri.org/")]
    public interface ISDKService
    {
        [OperationContract]
        string LogonUser(string userName, string password);

        [OperationContract]
        void LogoutUser(string session);

        [OperationContract]
        DateTime GetServerTimeUTC(string session);

        [OperationContract]
        LogicalTimeZone[] GetPackLogicalTimeZones(string session, int count, int skip, string criteria);

        [OperationContract]
        LogicalTimeZone[] GetLogicalTimeZones(string session, string[] ids);

        [OperationContract]
        Calendar[] GetPackCalendars(string session, int count, int skip, string criteria);

        [OperationContract]
        RegistrationPoint[] GetPackRegistrationPoints(string session, int count, int skip, string criteria);

        [OperationContract]
        void RemoveRegistrationPoints(string session, string[] ids);

        [OperationContract]
        Employee[] GetPackEmployees(string session, int count, int skip, string criteria);

        /// <summary>
        /// The vein templates that the employees with these keys have, by finger index.
        /// </summary>
        [OperationContract]
        VeinTemplate[] GetEmployeesVeinTemplates(string session, string[] employeeIds);
    }
}
