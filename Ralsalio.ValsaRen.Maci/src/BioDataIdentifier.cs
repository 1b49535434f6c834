/*
 * Names the flat finger a template belongs to. Zero is undefined; left thumb to little take 1 to 5
 * and the right hand repeats that order at 6 to 10, so left fore 2 pairs with right fore 7.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("F3F52DA0-D159-4A4F-A85E-3D7714EA4E25")]
    public enum BioDataIdentifier
    {
        BIOITEM_TYPE_UNDEFINED = 0,
        BIOITEM_TYPE_FLAT_LEFT_THUMB = 1,
        BIOITEM_TYPE_FLAT_LEFT_FORE = 2,
        BIOITEM_TYPE_FLAT_LEFT_MIDDLE = 3,
        BIOITEM_TYPE_FLAT_LEFT_RING = 4,
        BIOITEM_TYPE_FLAT_LEFT_LITTLE = 5,
        BIOITEM_TYPE_FLAT_RIGHT_THUMB = 6,
        BIOITEM_TYPE_FLAT_RIGHT_FORE = 7,
        BIOITEM_TYPE_FLAT_RIGHT_MIDDLE = 8,
        BIOITEM_TYPE_FLAT_RIGHT_RING = 9,
        BIOITEM_TYPE_FLAT_RIGHT_LITTLE = 10
    }
}
