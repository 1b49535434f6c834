/*
 * Declares a COM-visible read-only database event entry: the action type, the date, and a database
 * number plus an id for both admin and user.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("F6B74203-B498-4B7F-B35C-A73880195776")]
    public interface IMa2gBioEventsLogEntry
    {
        BiometricDatabaseLogEvent GetActionType();

        uint GetAdminDatabase();

        String GetAdminId();

        String GetDate();

        uint GetUserDatabase();

        String GetUserId();
    }
}
