/*
 * COM interface for an access schedule identified by an unsigned index and a name, each with a
 * matching getter and setter.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("49E052C7-114E-4899-AB55-0F9961259164")]
    public interface IAccessSchedule
    {
        uint GetScheduleIndex();
        String GetScheduleName();
        void SetScheduleIndex(uint schedule_index);
        void SetScheduleName(String schedule_name);

    }
}
