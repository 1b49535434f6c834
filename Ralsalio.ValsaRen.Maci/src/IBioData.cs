/*
 * COM interface for one biometric sample: raw bytes plus type, format, finger identifier, quality,
 * compatibility setting and duress flag, each readable through its own getter.
 */
using System;
using System.Runtime.InteropServices;


namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("30A4FCE5-F55E-4B6E-9C06-A0536FEA51F6")]
    public interface IBioData
    {
        /// <summary>
        /// The four SetBioData overloads each add one trailing argument to the one before; duress
        /// is not among them and is set only through SetDuress.
        /// </summary>
        void SetBioData(Byte[] data, BioDataType type, BioDataFormat format);
        void SetBioData(Byte[] data, BioDataType type, BioDataFormat format, BioDataIdentifier identifier);
        void SetBioData(Byte[] data, BioDataType type, BioDataFormat format, BioDataIdentifier identifier, uint quality);
        void SetBioData(Byte[] data, BioDataType type, BioDataFormat format, BioDataIdentifier identifier, uint quality, AdvancedSecurityLevelsCompatibility security_levels_compatibility);
        Byte[] GetData();
        BioDataType GetBioDataType();
        BioDataFormat GetFormat();
        BioDataIdentifier GetIdentifier();
        uint GetQuality();
        AdvancedSecurityLevelsCompatibility GetSecurityLevelsCompatibility();
        BioDataDuress GetDuress();
        void SetDuress(BioDataDuress value);

    }
}
