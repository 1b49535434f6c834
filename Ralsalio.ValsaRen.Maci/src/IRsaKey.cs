/*
 * Declares a COM-visible RSA key slot: a uint index, the private exponent, modulo and public
 * exponent as separate byte arrays, string validity start and end dates and a uint version, each
 * with a setter and getter.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("903DAB67-AC1F-4BFC-BFEE-7B33847F128E")]
    public interface IRsaKey
    {
        void SetIndex(uint index);

        uint GetIndex();

        void SetPrivateExponent(byte[] private_exponent);

        byte[] GetPrivateExponent();

        void SetModulo(byte[] modulo);

        byte[] GetModulo();

        void SetPublicExponent(byte[] public_exponent);

        byte[] GetPublicExponent();

        void SetValidityStartDate(string validity_start_date);
        
        String GetValidityStartDate();

        void SetValidityEndDate(string validity_end_date);
        
        String GetValidityEndDate();

        void SetVersion(uint version);

        uint GetVersion();
    }
}
