/*
 * Extends ICardProfile with card-level settings: a uint card master key id, uint special
 * parameters and key settings, cipher and diversification algorithms, and DesfireApplication
 * entries that are added one at a time and read back whole as an array.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("EDF3196C-49C1-4BBB-A0CD-3BC43729B004")]
    public interface IDesfireProfile : ICardProfile
    {
        void SetCardMasterKeyId(uint master_key_id);

        uint GetCardMasterKeyId();

        void SetSpecialParameters(uint special_parameters);

        uint GetSpecialParameters();

        void AddApplication(DesfireApplication desfire_app);

        DesfireApplication[] GetApplications();

        void SetCardKeySettings(uint settings);

        uint GetCardKeySettings();

        void SetCipherAlgo(ContactlessCipherAlgo algo);

        ContactlessCipherAlgo GetCipherAlgo();

        void SetDiversifyAlgo(ContactlessDiversifyAlgo algo);

        ContactlessDiversifyAlgo GetDiversifyAlgo();
    }
}
