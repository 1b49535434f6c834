/*
 * Serial data bit count whose values equal the count; unset is -1, so the default 0 matches no
 * member.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("24557471-F796-4fa2-9628-D978ED0F90B1")]
    public enum DataBits
    {
        DATA_BITS_NOT_SET = -1,
        DATA_BITS_7 = 7,
        DATA_BITS_8 = 8
    }
}
