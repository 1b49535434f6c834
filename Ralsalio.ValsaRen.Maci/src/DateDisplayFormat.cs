/*
 * Date display layouts named after their pattern with separators spelled out, e.g.
 * DD_SLASH_MM_SLASH_YYYY; zero means no format is chosen.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("6D2EDF6C-C9D9-4A5A-9C87-C886E1BCE820")]
    public enum DateDisplayFormat
    {
        NO_DATE_DISPLAY_FORMAT = 0,
        MM_SLASH_DD_SLASH_YYYY = 1,
        DD_SLASH_MM_SLASH_YYYY = 2,
        MMM_DASH_DD_DASH_YY = 3,
        DD_DASH_MMM_DASH_YY = 4,
        YYYY_SLASH_MM_SLASH_DD = 5,
        MMM_SPACE_DAY = 6
    }
}
