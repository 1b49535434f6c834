using System;
using DevExpress.Data.Filtering;
using TallaRen.Timex.Shared.XPO.Source.Devices;

namespace TallaRen.Timex.Common.Others
{
    public static class CommonShared
    {
        /// <summary>
        /// The name of the device type of Sagem terminals, which their plugin drives apart from the product's
        /// own devices.
        /// </summary>
        public const string SagemTypeName = "Sagem";

        /// <summary>
        /// The server's time in UTC, as the unit of work's store gives it.
        /// </summary>
        public static DateTime GetServerUTC(TimexUnitOfWork uow)
        {
            return uow.GetServerUTC();
        }

        /// <summary>
        /// The devices (Device1XPO) that are not Sagem terminals.
        /// </summary>
        public static CriteriaOperator IsNotSagemCriteria()
        {
            return CriteriaOperator.Parse($"{nameof(Device1XPO.TypeInfo)} is null or {nameof(Device1XPO.TypeInfo)}.{nameof(DeviceTypeInfo1XPO.Name)} <> ?", SagemTypeName);
        }
    }
}
