/*
 * Converts persistence objects (XPO) into SDK model objects and back again. Each Create* method
 * builds a new model. It encodes the Oid with SharedStatic.Encode, copies the plain fields and
 * converts each non-null reference by calling the matching Create* method, so one call can build a
 * whole tree of models. Each CopyProperties overload works the other way: it writes SDK fields
 * onto an existing XPO object and looks up each referenced SDK object through the given UnitOfWork
 * by its decoded Oid. Every CopyProperties overload returns at once when the XPO target is null,
 * and none of them writes Oid or IsDeleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TallaRen.Timex.SDKService.SDKClasses;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.Convertors;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using TallaRen.Timex.SDKService.SDKClasses.HelperClasses;
using TallaRen.Timex.Shared.Logs;
using DevExpress.Xpo.Metadata.Helpers;
using TallaRen.Timex.Shared.XPO.Events.AccessControlEvents.Common;
using TallaRen.Timex.Shared.XPO.Events.SystemEvents.DeviceConnection.AdditionalReader;
using TallaRen.Timex.Shared.XPO.Events.AccessControlEvents.AdditionalReaderEvents;
using TallaRen.Timex.Shared.XPO.Source;
using TallaRen.Timex.Shared.XPO.Source.Devices;
using TallaRen.Timex.Shared.XPO.Events;
using TallaRen.Timex.Shared.XPO.Events.AccessControlEvents.Both;
using TallaRen.Timex.Shared.XPO.Events.AccessControlEvents.Terminal;
using TallaRen.Timex.Shared.XPO.Events.SystemEvents.DeviceConnection.Terminal;
using TallaRen.Timex.Shared.XPO.Events.SystemEvents.DeviceConnection.Regulator;

namespace TallaRen.Timex.SDKInternal.Common
{
    public partial class SDKClassessFactory
    {

        #region source

        /// <summary>
        /// Maps the XPO Vedomiy reference to Slave through CreateDevice. When SourceType or Vedomiy
        /// is null, the matching model property keeps its default value.
        /// </summary>
        public static AdditionalReader CreateAdditionalReader(DopSchituvatel1XPO xpoItem)
        {
            var model = new AdditionalReader();
            model.Oid = SharedStatic.Encode(xpoItem.Oid);
            model.IsDeleted = xpoItem.IsDeleted;
            #region base class properties
            model.Comment = xpoItem.Comment;
            model.Name = xpoItem.Name;
            if (xpoItem.SourceType != null)
                model.SourceType = CreateSourceType(xpoItem.SourceType);
            if (xpoItem.Vedomiy != null)
                model.Slave = CreateDevice(xpoItem.Vedomiy);
            #endregion
            return model;
        }

        /// <summary>
        /// Writes Comment, Name, SourceType and Slave back. A null SDK reference clears the XPO
        /// reference rather than leaving the old value in place.
        /// </summary>
        public static void CopyProperties(UnitOfWork uow, AdditionalReader sdkItem, DopSchituvatel1XPO xpoItem)
        {
            if (xpoItem == null)
                return;

            #region base class properties
            xpoItem.Comment = sdkItem.Comment;
            xpoItem.Name = sdkItem.Name;
            if (sdkItem.SourceType != null)
                xpoItem.SourceType = (uow.GetObjectByKey<SourceTypeXPO>(sdkItem.SourceType.Oid.Decode()));
            else
                xpoItem.SourceType = null;
            if (sdkItem.Slave != null)
                xpoItem.Vedomiy = (uow.GetObjectByKey<Device1XPO>(sdkItem.Slave.Oid.Decode()));
            else
                xpoItem.Vedomiy = null;
            #endregion
        }

        #endregion source

        #region Employee

        /// <summary>
        /// Builds an Employee with two collections made eagerly into arrays with ToArray. The
        /// model's arrays are therefore fixed when this method returns. Company, Post, Photo,
        /// AccessArea, Department and Vehicle are converted only when the XPO reference is
        /// non-null.
        /// </summary>
        public static Employee CreateEmployee(EmployerXPO xpoItem)
        {
            var model = new Employee();
            model.Oid = SharedStatic.Encode(xpoItem.Oid);
            model.IsDeleted = xpoItem.IsDeleted;
            // Each access level goes through CreateAccessLevel. An empty XPO collection gives an
            // empty array, not null.
            model.AccessLevels = xpoItem.AccessLevels.Select(item => CreateAccessLevel(item)).ToArray();
            model.Address = xpoItem.Address;
            model.BirthdayPlace = xpoItem.BirthdayPlace;
            model.CardNumber = xpoItem.CardNumber;
            model.CardValidEndDate = xpoItem.CardValidEndDate;
            model.CardValidStartDate = xpoItem.CardValidStartDate;
            if (xpoItem.Company != null)
                model.Company = CreateCompany(xpoItem.Company);
            model.CustomField1 = xpoItem.CustomField1;
            model.CustomField2 = xpoItem.CustomField2;
            model.CustomField3 = xpoItem.CustomField3;
            model.CustomField4 = xpoItem.CustomField4;
            model.CustomField5 = xpoItem.CustomField5;
            model.CustomField6 = xpoItem.CustomField6;
            model.Birthday = xpoItem.DenRojdeniya;
            if (xpoItem.Doljnost != null)
                model.Post = CreatePost(xpoItem.Doljnost);

            model.Email = xpoItem.Email;
            if (xpoItem.EmployerPhoto != null)
                model.Photo = CreateTimexImage(xpoItem.EmployerPhoto);
            model.ExternalSystemID = xpoItem.ExternalSystemID;
            // Both enum values here are plain numeric casts, so the mapping holds only while the
            // SDK and XPO enums keep matching underlying values.
            model.Gender = (EGender)xpoItem.Gender;
            model.SchedulesWithStartDate = xpoItem.GrafikiSDatoyNachala.Select(item => CreateScheduleWithStartDate(item)).ToArray();
            model.IntegrationID = xpoItem.IntegrationID;
            model.IsGuard = xpoItem.IsGuard;
            model.LastName = xpoItem.LastName;
            model.MidName = xpoItem.MidName;
            model.MobilePhone = xpoItem.MobilePhone;
            model.Name = xpoItem.Name;
            model.Nationality = xpoItem.Nationality;
            if (xpoItem.OblastDostupa != null)
                model.AccessArea = CreateWorkingArea(xpoItem.OblastDostupa);
            if (xpoItem.Otdel != null)
                model.Department = CreateDepartment(xpoItem.Otdel);
            model.Password = xpoItem.Password;
            model.Pin = xpoItem.Pin;
            model.EmploymentDate = xpoItem.PrinyatNaRabotu;
            model.DeviceUserRole = (EDeviceUserRole)xpoItem.Privilege;
            model.TableNumber = xpoItem.TableNumber;
            // In this mapping the XPO field Uvolen becomes DismissalDate. The status mapping
            // further down reads a field of the same name into IsFired, on a different XPO type.
            model.DismissalDate = xpoItem.Uvolen;
            if (xpoItem.Vehicle != null)
                model.Vehicle = CreateVehicle(xpoItem.Vehicle);
            model.WorkPhone = xpoItem.WorkPhone;
            

            return model;
        }

        /// <summary>
        /// Writes employee data onto an existing EmployerXPO. The two collections are synchronised
        /// to the SDK lists, and the references are looked up through uow.
        /// </summary>
        public static void CopyProperties(UnitOfWork uow, Employee sdkItem, EmployerXPO xpoItem)
        {
            if (xpoItem == null)
                return;
            #region

            // Synchronises AccessLevels with the SDK list. Each SDK level is found by decoded Oid
            // with FindObject. XPO entries missing from that list are removed, and found entries
            // not yet present are added. For example, XPO {A,B} and SDK {B,C} give toMove {B,C}; A
            // is removed and C added, leaving {B,C}.
            if (sdkItem.AccessLevels != null && sdkItem.AccessLevels.Any())
            {
                var toMove = sdkItem.AccessLevels.Select(item => uow.FindObject<UrovenDostupaXPO>(
                        new BinaryOperator("Oid", item.Oid.Decode()))).ToList();
                // ToList takes a snapshot first, so Remove does not change the collection while it
                // is being enumerated.
                xpoItem.AccessLevels.Except(toMove)
                    .ToList()
                    .ForEach(item =>
                    {
                        xpoItem.AccessLevels.Remove(item);
                    });
                // Except compares against a snapshot of the current members and also yields each
                // distinct item once. A level listed twice in the SDK array is added only once.
                xpoItem.AccessLevels.AddRange(toMove.Except(xpoItem.AccessLevels.ToList()));
            }
            else
            {
                // A null or empty SDK list removes every access level from the employee.
                xpoItem.AccessLevels.ToList()
                    .ForEach(item =>
                    {
                        xpoItem.AccessLevels.Remove(item);
                    });
            }
            xpoItem.Address = sdkItem.Address;
            xpoItem.BirthdayPlace = sdkItem.BirthdayPlace;
            xpoItem.CardNumber = sdkItem.CardNumber;
            xpoItem.CardValidEndDate = sdkItem.CardValidEndDate;
            xpoItem.CardValidStartDate = sdkItem.CardValidStartDate;
            xpoItem.CustomField1 = sdkItem.CustomField1;
            xpoItem.CustomField2 = sdkItem.CustomField2;
            xpoItem.CustomField3 = sdkItem.CustomField3;
            xpoItem.CustomField4 = sdkItem.CustomField4;
            xpoItem.CustomField5 = sdkItem.CustomField5;
            xpoItem.CustomField6 = sdkItem.CustomField6;
            xpoItem.DenRojdeniya = sdkItem.Birthday;
            // A null Post clears Doljnost; otherwise the post is loaded by its decoded Oid.
            if (sdkItem.Post != null)
                xpoItem.Doljnost = (uow.GetObjectByKey<PostXPO>(sdkItem.Post.Oid.Decode()));
            else
                xpoItem.Doljnost = null;
            xpoItem.Email = sdkItem.Email;
            xpoItem.ExternalSystemID = sdkItem.ExternalSystemID;
            // Numeric cast back into the XPO Gender enum, the reverse of the cast in
            // CreateEmployee.
            xpoItem.Gender = (Gender)sdkItem.Gender;
            // Same remove-then-add synchronisation as for access levels, applied to
            // GrafikiSDatoyNachala. For example, XPO {S1} and SDK {S1,S2} remove nothing and add
            // S2.
            if (sdkItem.SchedulesWithStartDate != null && sdkItem.SchedulesWithStartDate.Any())
            {
                var toMove = sdkItem.SchedulesWithStartDate.Select(item => uow.FindObject<GrafikSDatoyNachalaXPO>(
                        new BinaryOperator("Oid", item.Oid.Decode()))).ToList();
                xpoItem.GrafikiSDatoyNachala.Except(toMove)
                    .ToList()
                    .ForEach(item =>
                    {
                        xpoItem.GrafikiSDatoyNachala.Remove(item);
                    });
                xpoItem.GrafikiSDatoyNachala.AddRange(toMove.Except(xpoItem.GrafikiSDatoyNachala.ToList()));
            }
            else
            {
                // A null or empty SDK schedule list removes every schedule from the employee.
                xpoItem.GrafikiSDatoyNachala.ToList()
                    .ForEach(item =>
                    {
                        xpoItem.GrafikiSDatoyNachala.Remove(item);
                    });
            }

            xpoItem.IntegrationID = sdkItem.IntegrationID;
            xpoItem.IsGuard = sdkItem.IsGuard;
            xpoItem.LastName = sdkItem.LastName;
            xpoItem.MidName = sdkItem.MidName;
            xpoItem.MobilePhone = sdkItem.MobilePhone;
            xpoItem.Name = sdkItem.Name;
            xpoItem.Nationality = sdkItem.Nationality;
            // A null AccessArea clears OblastDostupa; otherwise the working area is loaded by its
            // decoded Oid.
            if (sdkItem.AccessArea != null)
                xpoItem.OblastDostupa = (uow.GetObjectByKey<RabochayaOblastXPO>(sdkItem.AccessArea.Oid.Decode()));
            else
                xpoItem.OblastDostupa = null;
            xpoItem.Password = sdkItem.Password;
            xpoItem.Pin = sdkItem.Pin;
            xpoItem.PrinyatNaRabotu = sdkItem.EmploymentDate;
            // DeviceUserRole is cast numerically to DevicePrivileges, the reverse of the Privilege
            // cast in CreateEmployee.
            xpoItem.Privilege = (DevicePrivileges)sdkItem.DeviceUserRole;
            xpoItem.TableNumber = sdkItem.TableNumber;
            xpoItem.Uvolen = sdkItem.DismissalDate;
            xpoItem.WorkPhone = sdkItem.WorkPhone;


            #endregion

        }


        #endregion Employee

        #region EmployeeStatus

        /// <summary>
        /// Builds an EmployeeStatus. The two card flags and Uvolen are copied as they stand, and
        /// the adjustment type is converted only when present.
        /// </summary>
        public static EmployeeStatus CreateEmployeeStatus(EmpStatusXPO xpoItem)
        {
            var model = new EmployeeStatus();
            model.Oid = SharedStatic.Encode(xpoItem.Oid);
            model.IsDeleted = xpoItem.IsDeleted;
            model.IsCardExpired = xpoItem.SrokDeistviiaKartiIstek;
            model.IsCardExpiring = xpoItem.SrokDeistviiaKartiIstekaet;
            if (xpoItem.TipKorrektirovki != null)
                model.AdjustmentType = CreateAdjustmentType(xpoItem.TipKorrektirovki);
            model.IsFired = xpoItem.Uvolen;
          
            return model;
        }

        /// <summary>
        /// Only TipKorrektirovki and Uvolen are written back. The two card flags are read in
        /// CreateEmployeeStatus but are not written here.
        /// </summary>
        public static void CopyProperties(UnitOfWork uow, EmployeeStatus sdkItem, EmpStatusXPO xpoItem)
        {
            if (xpoItem == null)
                return;
            #region

            if (sdkItem.AdjustmentType != null)
                xpoItem.TipKorrektirovki = (uow.GetObjectByKey<TipKorrektirovkiXPO>(sdkItem.AdjustmentType.Oid.Decode()));
            else
                xpoItem.TipKorrektirovki = null;
            xpoItem.Uvolen = sdkItem.IsFired;


            #endregion

        }

        #endregion EmployeeStatus

        #region EventPhoto

        /// <summary>
        /// Builds an EventPhoto, turning the stored image into a byte array through the
        /// ImageToByteArray extension.
        /// </summary>
        public static EventPhoto CreateEventPhoto(EventPhotoXPO xpoItem)
        {
            var model = new EventPhoto();
            model.Oid = SharedStatic.Encode(xpoItem.Oid);
            model.IsDeleted = xpoItem.IsDeleted;
            model.Photo = xpoItem.Photo.ImageToByteArray();

            return model;
        }

        public static void CopyProperties(UnitOfWork uow, EventPhoto sdkItem, EventPhotoXPO xpoItem)
        {
            if (xpoItem == null)
                return;
            #region
            // Byte array to image is the reverse of the conversion in CreateEventPhoto.
            xpoItem.Photo = sdkItem.Photo.ByteArrayToImage();

            #endregion

        }

        #endregion EventPhoto

        #region Events

        #region AccessControlEvents

        #region AdditionalReaderEvents

        #region Common

        /// <summary>
        /// LocalTime comes from TimeSource and TimeUTC comes from TimeUTCV. Source and TimeZone are
        /// converted only when non-null.
        /// </summary>
        public static DeviceConnectedEvent CreateDeviceConnectedEvent(DeviceConnectedEvent1XPO xpoItem)
        {
            var model = new DeviceConnectedEvent();
            model.Oid = SharedStatic.Encode(xpoItem.Oid);
            model.IsDeleted = xpoItem.IsDeleted;
            if (xpoItem.Source != null)
                model.Source = CreateSource(xpoItem.Source);
            model.LocalTime = xpoItem.TimeSource;
            model.TimeUTC = xpoItem.TimeUTCV;
            if (xpoItem.TimeZone != null)
                model.TimeZone = CreateTimeZone(xpoItem.TimeZone);
            return model;
        }

        /// <summary>
        /// Writes Source and TimeZone, each looked up by decoded Oid or cleared when null. It then
        /// sets the XPO property TimeUTC, which differs from the TimeUTCV that the create method
        /// reads. LocalTime is not written back.
        /// </summary>
        public static void CopyProperties(UnitOfWork uow, DeviceConnectedEvent sdkItem, DeviceConnectedEvent1XPO xpoItem)
        {
            if (xpoItem == null)
                return;

            #region
            if (sdkItem.Source != null)
                xpoItem.Source = (uow.GetObjectByKey<SourceXPO>(sdkItem.Source.Oid.Decode()));
            else
                xpoItem.Source = null;
            if (sdkItem.TimeZone != null)
                xpoItem.TimeZone = (uow.GetObjectByKey<TimeZoneXPO>(sdkItem.TimeZone.Oid.Decode()));
            else
                xpoItem.TimeZone = null;
            xpoItem.TimeUTC = sdkItem.TimeUTC;
            #endregion
        }

        /// <summary>
        /// Same shape as the connected-event conversion: LocalTime comes from TimeSource, TimeUTC
        /// from TimeUTCV, and references are converted only when non-null.
        /// </summary>
        public static DeviceDisconnectedEvent CreateDeviceDisconnectedEvent(DeviceDisconnectedEvent1XPO xpoItem)
        {
            var model = new DeviceDisconnectedEvent();
            model.Oid = SharedStatic.Encode(xpoItem.Oid);
            model.IsDeleted = xpoItem.IsDeleted;
            if (xpoItem.Source != null)
                model.Source = CreateSource(xpoItem.Source);
            model.LocalTime = xpoItem.TimeSource;
            model.TimeUTC = xpoItem.TimeUTCV;
            if (xpoItem.TimeZone != null)
                model.TimeZone = CreateTimeZone(xpoItem.TimeZone);
            return model;
        }

        /// <summary>
        /// Same write-back as for the connected event: Source and TimeZone are looked up or
        /// cleared, and TimeUTC is set on the XPO object.
        /// </summary>
        public static void CopyProperties(UnitOfWork uow, DeviceDisconnectedEvent sdkItem, DeviceDisconnectedEvent1XPO xpoItem)
        {
            if (xpoItem == null)
                return;

            #region
            if (sdkItem.Source != null)
                xpoItem.Source = (uow.GetObjectByKey<SourceXPO>(sdkItem.Source.Oid.Decode()));
            else
                xpoItem.Source = null;
            if (sdkItem.TimeZone != null)
                xpoItem.TimeZone = (uow.GetObjectByKey<TimeZoneXPO>(sdkItem.TimeZone.Oid.Decode()));
            else
                xpoItem.TimeZone = null;
            xpoItem.TimeUTC = sdkItem.TimeUTC;
            #endregion
        }

        /// <summary>
        /// Converts a remote door-block event with the same time and reference mapping as the two
        /// device-connection events.
        /// </summary>
        public static DoorBlockedByRemoteEvent CreateDoorBlockedByRemoteEvent(DoorBlockedByRemoteEvent1XPO xpoItem)
        {
            var model = new DoorBlockedByRemoteEvent();
            model.Oid = SharedStatic.Encode(xpoItem.Oid);
            model.IsDeleted = xpoItem.IsDeleted;
            if (xpoItem.Source != null)
                model.Source = CreateSource(xpoItem.Source);
            model.LocalTime = xpoItem.TimeSource;
            model.TimeUTC = xpoItem.TimeUTCV;
            if (xpoItem.TimeZone != null)
                model.TimeZone = CreateTimeZone(xpoItem.TimeZone);
            return model;
        }
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
