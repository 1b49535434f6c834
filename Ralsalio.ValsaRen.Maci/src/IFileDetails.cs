/*
 * Declares a COM-visible file description whose name, data bytes and FileType are settable, while
 * its TerminalClass tag has a getter only; IMa5gFileDetails extends it.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("41EF9886-2297-47FD-81DE-23866A68F891")]
    public interface IFileDetails
    {
        byte[] GetData();

        TerminalClass GetFileDetailsType();

        string GetName();

        FileType GetFileType();

        void SetData(byte[] value);

        void SetName(string value);

        void SetFileType(FileType value);
    }
}
