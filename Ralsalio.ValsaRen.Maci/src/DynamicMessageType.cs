/*
 * Content kind of a dynamic message: none 0, text 1, image 2, with none as the default.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("52B21D2C-5D81-4fc3-AB07-31D3A803F8C6")]
    public enum DynamicMessageType
    {
        DYNAMIC_MSG_NONE = 0,
        DYNAMIC_MSG_TEXT = 1,
        DYNAMIC_MSG_IMAGE = 2
    }
}
