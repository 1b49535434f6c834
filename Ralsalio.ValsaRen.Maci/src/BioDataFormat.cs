/*
 * Template format codes for biometric data, exposed to COM. Values mix hex and decimal and are not
 * listed in numeric order, and 0 is not a member, so default(BioDataFormat) matches no name; the
 * undefined case is 254 instead.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("D558EBED-BA01-4DC2-B803-553A28360F77")]
    public enum BioDataFormat
    {
        BIO_FORMAT_UNDEFINED = 254,
        CFV = 196,
        PK_COMP_V2 = 0x02,
        PK_MAT = 0x03,
        PK_COMP_NORM = 0x37,
        PK_MAT_NORM = 0x35,
        PK_MOC = 0x7B,
        MULTIMODAL_TEMPLATE_FORMAT = 128,
        PK_FVP = 129,
        PK_FVP_MATCH = 198,
        PK_ISO = 63,
        PK_ISO_PARAM = 64,
        ANSI_378 = 65,
        ILO_FMR = 107,
        ISO_FMC_NS = 109,
        ISO_FMC_CS = 108,
        ISO_FMC_CS_AA = 127,
        ISO_FMR = 110,
        MINEX_A = 111,
        DIN_V66400_CS = 125,
        DIN_V66400_CS_AA = 124,
        BIOSCRYPT = 197,
        BIO_DATA_FORMAT_MO = 0x01,
        Ansiiso = 66,
        PKLITE = 0xCC
    }
}
