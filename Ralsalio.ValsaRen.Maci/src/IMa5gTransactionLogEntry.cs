/*
 * Declares a COM-visible read-only transaction log entry carrying action, status, date, duration,
 * channel, error code, user details, a CSN string, picture and action data as bytes. The matching
 * score is a long, while every other number here is a uint.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("94FE541E-6799-4B18-AC6E-305E99C732CE")]
    public interface IMa5gTransactionLogEntry
    {
        LogAction GetAction();

        byte[] GetActionData();

        OperationLogStatus GetActionStatus();

        uint GetChannel();

        string GetCsn();

        string GetDate();

        uint GetDurationInSeconds();

        uint GetErrorCode();

        string GetFirstName();

        uint GetJobCode();

        uint GetMatchBiometricId();

        long GetMatchingScore();

        string GetName();

        byte[] GetPicture();

        uint GetPressedKey();

        string GetUserId();

        uint GetUserRole();
    }
}
