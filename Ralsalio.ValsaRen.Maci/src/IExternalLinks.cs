/*
 * Declares COM-visible outputs: passing an AccessAuthorization for a numbered relay, and sending
 * raw bytes.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("644C2FAB-44BB-4C47-BC3C-70A53651D72D")]
    public interface IExternalLinks
    {
        void GrantAccess(AccessAuthorization authorize_access, uint relay);

        void SendData(byte[] data);
    }
}
