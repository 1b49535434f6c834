using TallaRen.Timex.Shared.XPO.Source.Devices;

namespace TallaRen.Timex.Common.Others.OperationsWithExecuteOnService
{
    public static class DeleteDeviceOnServiceCommand
    {
        /// <summary>
        /// Deletes the device (stored with the unit of work's commit); the service that drove it lets it go
        /// when notified.
        /// </summary>
        public static void DeleteDevice(TimexUnitOfWork uow, int deviceOid)
        {
            uow.GetObjectByKey<Device1XPO>(deviceOid)?.Delete();
        }
    }
}
