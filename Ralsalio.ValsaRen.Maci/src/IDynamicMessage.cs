/*
 * Declares a COM-visible message tied to a record id, with a type, a text, a filename and a
 * TimeRange. Text can be set as a String or, through SetMessageEx, as raw bytes, yet its only
 * getter returns a String.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("16430D65-D827-42ca-A7BA-E37ABA5F8DA6")]
    public interface IDynamicMessage
    {
        string GetRecordId();

        void SetRecordId(string record_id);

        DynamicMessageType GetDynamicMessageType();

        void SetDynamicMessageType(DynamicMessageType dynamic_message_type);

        String GetMessage();

        void SetMessage(String text_message);


        void SetMessageEx(byte[] text_message);

        String GetFilename();

        void SetFilename(String filename);

        TimeRange GetTimeRange();

        void SetTimeRange(TimeRange time_range);
    }
}
