/*
 * Declares COM-visible log access: two erase calls, a list of available field names as String[],
 * and retrieval of log information or of logs filtered by a Criteria and limited to a String[] of
 * field names.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("D594025E-DCBF-4348-9301-D2550903756F")]
    public interface ILogProxy
    {
        void EraseLog();

        void EraseLogLegacy();

        String[] GetAvailableLogFields();

        LogInformation RetrieveLogInformation(Criteria value);

        LogInterpreter RetrieveLogs(Criteria value, String[] fields_to_return);
    }
}
