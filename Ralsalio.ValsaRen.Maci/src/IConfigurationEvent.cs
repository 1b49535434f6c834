/*
 * COM interface for one configurable event, keyed by a LogAction id, with getter and setter pairs
 * for enabling it, sending it to the controller, three TTL triggers and a ClockNData id string.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("97CD92FA-A51A-42E9-B629-F6B9AE5D026B")]
    public interface IConfigurationEvent
    {
        String GetClockNDataId();
        bool GetEnable();
        LogAction GetEventId();
        bool GetSendToController();
        bool GetTriggerTTL0();
        bool GetTriggerTTL1();
        bool GetTriggerTTL2();
        void SetClockNDataId(String value);
        void SetEnable(bool value);
        void SetEventId(LogAction value);
        void SetSendToController(bool value);
        void SetTriggerTTL0(bool value);
        void SetTriggerTTL1(bool value);
        void SetTriggerTTL2(bool value);
    }
}
