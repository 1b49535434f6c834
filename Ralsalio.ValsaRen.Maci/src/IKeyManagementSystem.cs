/*
 * Declares COM-visible key and secret management. Crypto objects go out as a CryptoObjectSet,
 * returning a StatusSet, and come back one at a time by uint identifier; PerformCryptoOperation
 * takes an operation type, an algorithm, a terminal key id and input bytes and returns bytes. Each
 * key family has its own Load method taking an array, and passwords are addressed by uint id while
 * passphrases use a PassphraseId.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("FC0A7279-CF18-4BE1-921A-1357C757F198")]
    public interface IKeyManagementSystem
    {
        StatusSet SendCryptoObjects(CryptoObjectSet set);

        CryptoObject RetrieveCryptoObject(uint identifier);

        byte[] PerformCryptoOperation(CryptographicOperationType op_type, CryptographicAlgorithm algo, uint terminal_key_id, byte[] data);

        void SetTerminalKey(byte[] key);

        void LoadDesfireKeys(ContactlessDesfireKey[] keys);

        void LoadMifareKeys(ContactlessMifareKey[] keys);

        void LoadIclassKeys(ContactlessIclassKey[] keys);

        void LoadL1Keys(ContactlessL1Key[] keys);

        void LoadRsaKeys(RsaKey[] keys);

        void LoadUsbScriptKeys(UsbScriptKey[] keys);

        void ResetContactlessKeys(ContactlessKeysType[] keys_types);

        void ChangePassword(uint id, String old_value, String new_value);

        bool CheckPassword(uint id, String value);

        void ResetPassword(uint id);

        void ChangePassphrase(PassphraseId id, String value);

        void ResetPassphrase(PassphraseId id);
    }
}
