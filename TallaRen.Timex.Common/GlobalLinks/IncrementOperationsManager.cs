using System.Linq;
using DevExpress.Xpo;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPO.Operation;
using TallaRen.Timex.Shared.XPO.Source.Devices;

namespace TallaRen.Timex.Common.GlobalLinks
{
    public static class IncrementOperationsManager
    {
        /// <summary>
        /// When the unit of work changes employees, queues for each device that takes increments an upload of
        /// those employees (their Oids, comma separated, as the parameter), to be stored with the changes.
        /// </summary>
        public static void CreateIncrementOperationsIfNeed(TimexUnitOfWork uow)
        {
            var employees = uow.GetObjectsToSave().OfType<EmployerXPO>().Select(item => item.Oid).ToList();
            if (employees.Count == 0)
            {
                return;
            }

            var type = OperationTypeXPO.ETypes.IncrementUploadDataOperation;
            new XPCollection<Device1XPO>(uow).Where(item => item.IsSupportOperation(type)).ToList()
                .ForEach(item => uow.ControllerOperations.Create(type, item, null, string.Join(",", employees)));
        }
    }
}
