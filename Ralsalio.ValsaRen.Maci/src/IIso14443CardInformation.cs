/*
 * Extends ICardInformation with a card serial number as bytes and a user id as a String, both
 * read-only.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("C04D9C6E-9820-4531-96B5-494278A1194B")]
    public interface IIso14443CardInformation : ICardInformation
    {
        byte[] GetSerialNumber();

        String GetUserId();
    }
}
