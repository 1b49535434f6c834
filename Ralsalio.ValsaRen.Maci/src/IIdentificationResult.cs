/*
 * Declares a COM-visible read-only result: a BiometricStatus, a Record, a uint user database index
 * and a uint matching score.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("0F6D047D-317E-417E-A3C5-DD012F615686")]
    public interface IIdentificationResult
    {
        BiometricStatus GetStatus();

        Record GetRecord();

        uint GetUserDbIndex();

        uint GetMatchingScore();
    }
}
