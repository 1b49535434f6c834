/*
 * Declares a COM-visible application definition: a uint application id, uint key settings, cipher
 * and diversification algorithms, files and access keys. Files and access keys are only added one
 * at a time and read back as arrays; each access key pairs a ContactlessDesfireAppKeyNumber with a
 * uint key id.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("E7BA76B8-FB8B-47CF-B150-EE2EAF0A1E56")]
    public interface IDesfireApplication
    {
        void SetApplicationId(uint application_id);

        uint GetApplicationId();

        void SetApplicationKeySettings(uint settings);

        uint GetApplicationKeySettings();

        void AddAccessKey(ContactlessDesfireAppKeyNumber key_number, uint key_id);

        KeyValuePair<ContactlessDesfireAppKeyNumber, uint>[] GetAccessKeys();

        void AddFile(DesfireFile file);

        DesfireFile[] GetFiles();

        void SetCipherAlgo(ContactlessCipherAlgo algo);

        ContactlessCipherAlgo GetCipherAlgo();

        void SetDiversifyAlgo(ContactlessDiversifyAlgo algo);

        ContactlessDiversifyAlgo GetDiversifyAlgo();
    }
}
