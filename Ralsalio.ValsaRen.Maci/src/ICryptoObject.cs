/*
 * Declares a COM-visible description of a crypto object: identifier, type, version, an activation
 * date and validity duration both as uint, three independent read, write and execute right flags,
 * a name, and byte arrays for data and additional data. Every getter has a matching setter, and
 * reset() is the only member that neither takes nor returns a value.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("5B80FCDA-B9FA-48F1-A471-19D26BDD0F2F")]
    public interface ICryptoObject
    {
        uint GetIdentifier();

        CryptoObjectType GetObjectType();

        uint GetVersion();

        uint GetActivationDate();

        uint GetValidityDuration();

        bool HasReadAccessRight();

        bool HasWriteAccessRight();

        bool HasExecuteAccessRight();

        byte[] GetData();

        string GetName();

        byte[] GetAdditionalData();

        void SetIdentifier(uint identifier);

        void SetObjectType(CryptoObjectType type);

        void SetVersion(uint version);

        void SetActivationDate(uint activation_date);

        void SetValidityDuration(uint validity_duration);

        void SetReadAccessRight(bool read_access_right);

        void SetWriteAccessRight(bool write_access_right);

        void SetExecuteAccessRight(bool execute_access_right);

        void SetData(byte[] data);

        void SetName(string name);

        void SetAdditionalData(byte[] additional_data);

        void reset();
    }
}
