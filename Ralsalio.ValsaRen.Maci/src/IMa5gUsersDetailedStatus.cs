/*
 * Declares COM-visible read-only figures, a capacity and a current size for each of three user
 * databases: enrolled, VIP and white list.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("491AEDB0-C2BA-45D1-B435-762FEF750881")]
    public interface IMa5gUsersDetailedStatus
    {
        uint GetEnrolledDbCapacity();

        uint GetEnrolledUsersDbSize();

        uint GetVipUsersDbCapacity();

        uint GetVipUsersDbSize();

        uint GetWhiteListUsersDbCapacity();

        uint GetWhiteListUsersDbSize();
    }
}
