/*
 * COM-visible access decision codes: refused is zero, granted is one, and an emergency state is
 * two.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("E3E0DF5F-7E14-46E9-BA20-ED0FBD9E980A")]
    public enum AccessAuthorization
    {
        ACCESS_REFUSED = 0,
        ACCESS_GRANTED = 1,
        EMERGENCY_STATE = 2
    }
}
