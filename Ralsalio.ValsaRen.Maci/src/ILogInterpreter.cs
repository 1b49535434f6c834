/*
 * Declares COM-visible access to retrieved logs: separate iterators for all, authentication and
 * identification entries, raw binary as object[], and serialization to text by format version or
 * to XML.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("1AD4E973-5891-4CDB-8D7B-404144DED744")]
    public interface ILogInterpreter
    {
        LogIterator AuthenticationIterator();

        object[] GetLogAsRawBinary(); 
        
        LogIterator IdentificationIterator();

        LogIterator Iterator();

        byte[] SerializeAsText(TextLogFormat format_version);

        byte[] SerializeAsXml();
    }
}
