/*
 * Declares a COM-visible time zone chosen by name as a String, with a flag for observing daylight
 * saving time.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("5C2A2976-41E1-40CF-9CB8-EDABB50CCDC6")]
    public interface IPredefinedTimeZoneSettings
    {
        bool GetObserveDaylightSavingTime();

        String GetPredefinedTimeZone();

        void SetObserveDaylightSavingTime(bool value);

        void SetPredefinedTimeZone(String value);
    }
}
