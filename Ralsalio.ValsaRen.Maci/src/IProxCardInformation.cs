/*
 * Extends ICardInformation with read-only card data: serial number and Wiegand string as bytes,
 * user id, port id and the Wiegand protocol type.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("B79DDA2F-F61B-4DB2-804C-4645CB673EE9")]
    public interface IProxCardInformation : ICardInformation
    {
        byte[] GetSerialNumber();

        byte[] GetWiegandString();

        String GetUserId();

        uint GetPortId();

        WiegandInterfaceProtocolType GetWiegandProtocolYype();
    }
}
