/*
 * Which DESFire file right is meant: read, write, read-write or CHMOD, numbered 0 to 3 with read
 * as the default.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("EF419F30-EFCF-4AC5-AAE7-ED1E392D1176")]
    public enum ContactlessDesfireFileAccessRightType
    {
        DESFIRE_FILE_READ_ACCESS = 0,
        DESFIRE_FILE_WRITE_ACCESS = 1,
        DESFIRE_FILE_READ_WRITE_ACCESS = 2,
        DESFIRE_FILE_CHMOD_ACCESS = 3
    }
}
