/*
 * Declares a COM-visible filter object, taken by both retrieval calls of ILogProxy, in which every
 * criterion comes as a triple of getter, Is...Set probe and setter. The probes let a caller tell a
 * criterion that was set apart from one left at its default. Paging appears twice, as an offset
 * and a line count for access lines and again for database lines.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("39EFED41-556B-4C9B-9A21-FE4681C080DB")]
    public interface ICriteria
    {
        int GetAccessLineOffset();

        int GetAccessNbLine();

        OperationLogStatus GetActionStatus();

        String GetDateFrom();

        String GetDateTo();

        int GetDbLineOffset();

        int GetDbNbLine();

        byte[] GetDbPattern();

        OperationLogFilter GetFilter();

        String GetUserId();

        LogAction GetLogAction();

        bool GetPhotoStatus();

        /// <summary>
        /// The probes here and the setters below follow the getters above one for one and in the
        /// same order.
        /// </summary>
        bool IsAccessLineOffsetSet();

        bool IsAccessNbLineSet();

        bool IsActionStatusSet();

        bool IsDateFromSet();

        bool IsDateToSet();

        bool IsDbLineOffsetSet();

        bool IsDbNbLineSet();

        bool IsDbPatternSet();

        bool IsFilterSet();

        bool IsUserIdSet();

        bool IsLogActionSet();

        bool IsPhotoStatusSet();

        void SetAccessLineOffset(int value);

        void SetAccessNbLine(int value);

        void SetActionStatus(OperationLogStatus value);

        void SetDateFrom(String value);

        void SetDateTo(String value);

        void SetDbLineOffset(int value);

        void SetDbNbLine(int value);

        void SetDbPattern(byte[] value);

        void SetFilter(OperationLogFilter value);

        void SetUserId(String value);

        void SetLogAction(LogAction value);

        void SetPhotoStatus(Boolean value);
    }
}
