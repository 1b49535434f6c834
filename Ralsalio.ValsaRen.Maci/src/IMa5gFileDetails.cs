/*
 * Extends IFileDetails with a FileAction and a FileSubType, both readable and settable, on top of
 * the inherited name, data and file type.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("0032882E-41DD-445F-893E-40BB37612B95")]
    public interface IMa5gFileDetails : IFileDetails
    {
        FileAction GetAction();

        FileSubType GetSubType();

        void SetAction(FileAction value);

        void SetSubType(FileSubType value);    
    }
}
