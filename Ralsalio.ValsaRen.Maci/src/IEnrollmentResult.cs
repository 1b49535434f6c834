/*
 * Declares a COM-visible read-only result carrying a BiometricStatus and a uint user database
 * index.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("62D08EF6-85DC-42C6-9438-EB3F26497FA8")]
    public interface IEnrollmentResult
    {
        BiometricStatus GetStatus();

        uint GetUserDbIndex();
    }
}
