/*
 * Declares a COM-visible file definition with a uint identifier, communication security settings,
 * a data byte array and access rights. The rights getter and setter both take a
 * ContactlessDesfireFileAccessRightType, so each access type maps to its own
 * ContactlessDesfireAppKeyNumber.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("4B7A655B-D6F7-4A3E-8A6C-122E5F9E241F")]
    public interface IDesfireFile
    {
        uint GetIdentifier();

        ContactlessDesfireFileSecurity GetCommunicationSettings();

        ContactlessDesfireAppKeyNumber GetAccessRights(ContactlessDesfireFileAccessRightType access_type);

        byte[] GetData();

        void SetIdentifier(uint identifier);

        void SetCommunicationSettings(ContactlessDesfireFileSecurity communication_settings);

        void SetAccessRights(ContactlessDesfireFileAccessRightType access_type, ContactlessDesfireAppKeyNumber rights);

        void SetData(byte[] data);
    }
}
