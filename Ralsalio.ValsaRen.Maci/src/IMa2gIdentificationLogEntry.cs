/*
 * Declares a COM-visible read-only identification log entry: event and attendance action types,
 * database name, date, duration, flash type, person index, pressed key, result, timeout and user
 * id.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("1837B0B0-4654-4362-8618-73556F45AB60")]
    public interface IMa2gIdentificationLogEntry
    {
        IdentificationLogEvent GetActionType();

        AttendanceActionType GetActionTypeAttendance();

        String GetDatabaseName();

        String GetDate();

        uint GetDurationInSeconds();

        uint GetFlashType();

        uint GetPersonIndex();

        PressedKey GetPressedKey();

        LogResult GetResult();

        uint GetTimeout();

        String GetUserId();
    }
}
