/*
 * Declares a COM-visible read-only authentication log entry: event and attendance action types,
 * date as a String, duration, timeout, biometric data count, matched biometric id, matching and
 * quality thresholds, pressed key, result and user id.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("6403E832-147C-4DF2-AE5C-1221DEE71B3E")]
    public interface IMa2gAuthenticationLogEntry
    {
        AuthenticationLogEvent GetActionType();

        AttendanceActionType GetActionTypeAttendance();

        uint GetBiometricDataCount();

        String GetDate();

        uint GetDurationInSeconds();

        uint GetMatchBiometricId();

        uint GetMatchingThreshold();

        PressedKey GetPressedKey();

        uint GetQualityThreshold();

        LogResult GetResult();

        uint GetTimeout();

        String GetUserId();
    }
}
