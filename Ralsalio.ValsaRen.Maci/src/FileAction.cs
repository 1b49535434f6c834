/*
 * What to do with a file: nothing at zero, or play it.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("3ECBA3A6-EB5A-4839-9957-93D39FEA5501")]
    public enum FileAction
    {
        NOTHING = 0,
        PLAY = 1
    }
}
