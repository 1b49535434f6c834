/*
 * Passes a set of device SDK operations on to the wrapped remoteSdk, each one routed through
 * strategy.Execute. Each method wraps its SDK call in a lambda, gives Execute the operation's name
 * as the second argument, and returns the bool it gets back unchanged. Any handling of failure or
 * connection state therefore belongs to the strategy and not to these methods. Two parameter kinds
 * cannot be used inside a lambda, a ref byte and an out string. They are bridged through a pinned
 * address and a captured local.
 */
using System;
using zkemkeeper;
using TallaRen.Timex.Skuds.ZKSoftware.Interaction.OperationsStrategies;

namespace TallaRen.Timex.Skuds.ZKSoftware.Interaction
{
    internal sealed partial class ZKSdkProxy : IRemoteZKSdk, IZKEM, IDisposable
    {
        public bool SSR_DeleteUserSMS(int dwMachineNumber, string dwEnrollNumber, int SMSID)
        {
            // The name string handed to the strategy is the method's own name, as it is in every
            // member here; keep that pattern when adding operations.
            return strategy.Execute(() => remoteSdk.SSR_DeleteUserSMS(dwMachineNumber, dwEnrollNumber, SMSID), "SSR_DeleteUserSMS");
        }

        public bool IsTFTMachine(int dwMachineNumber)
        {
            return strategy.Execute(() => remoteSdk.IsTFTMachine(dwMachineNumber), "IsTFTMachine");
        }

        public bool SSR_EnableUser(int dwMachineNumber, string dwEnrollNumber, bool bFlag)
        {
            return strategy.Execute(() => remoteSdk.SSR_EnableUser(dwMachineNumber, dwEnrollNumber, bFlag), "SSR_EnableUser");
        }

        public bool SendCMDMsg(int dwMachineNumber, int Param1, int Param2)
        {
            return strategy.Execute(() => remoteSdk.SendCMDMsg(dwMachineNumber, Param1, Param2), "SendCMDMsg");
        }

        public bool SendFile(int dwMachineNumber, string FileName)
        {
            return strategy.Execute(() => remoteSdk.SendFile(dwMachineNumber, FileName), "SendFile");
        }

        public bool SetLanguageByID(int dwMachineNumber, int LanguageID, string Language)
        {
            return strategy.Execute(() => remoteSdk.SetLanguageByID(dwMachineNumber, LanguageID, Language), "SetLanguageByID");
        }

        public bool ReadFile(int dwMachineNumber, string FileName, string FilePath)
        {
            return strategy.Execute(() => remoteSdk.ReadFile(dwMachineNumber, FileName, FilePath), "ReadFile");
        }

        /// <summary>
        /// Unlike most members here this takes no machine number, so the count is passed to the SDK
        /// exactly as given.
        /// </summary>
        public bool SetLastCount(int count)
        {
            return strategy.Execute(() => remoteSdk.SetLastCount(count), "SetLastCount");
        }

        public bool SetCustomizeAttState(int dwMachineNumber, int StateID, int NewState)
        {
            return strategy.Execute(() => remoteSdk.SetCustomizeAttState(dwMachineNumber, StateID, NewState), "SetCustomizeAttState");
        }

        public bool DelCustomizeAttState(int dwMachineNumber, int StateID)
        {
            return strategy.Execute(() => remoteSdk.DelCustomizeAttState(dwMachineNumber, StateID), "DelCustomizeAttState");
        }

        public bool EnableCustomizeAttState(int dwMachineNumber, int StateID, int Enable)
        {
            return strategy.Execute(() => remoteSdk.EnableCustomizeAttState(dwMachineNumber, StateID, Enable), "EnableCustomizeAttState");
        }

        public bool SetCustomizeVoice(int dwMachineNumber, int VoiceID, string FileName)
        {
            return strategy.Execute(() => remoteSdk.SetCustomizeVoice(dwMachineNumber, VoiceID, FileName), "SetCustomizeVoice");
        }

        public bool DelCustomizeVoice(int dwMachineNumber, int VoiceID)
        {
            return strategy.Execute(() => remoteSdk.DelCustomizeVoice(dwMachineNumber, VoiceID), "DelCustomizeVoice");
        }

        public bool EnableCustomizeVoice(int dwMachineNumber, int VoiceID, int Enable)
        {
            return strategy.Execute(() => remoteSdk.EnableCustomizeVoice(dwMachineNumber, VoiceID, Enable), "EnableCustomizeVoice");
        }

        /// <summary>
        /// Another call without a machine number; the user ID, finger index and flag go to the SDK
        /// as received.
        /// </summary>
        public bool StartEnrollEx(string UserID, int FingerID, int Flag)
        {
            return strategy.Execute(() => remoteSdk.StartEnrollEx(UserID, FingerID, Flag), "StartEnrollEx");
        }

        public unsafe bool SSR_SetUserTmpExt(int dwMachineNumber, int IsDeleted, string dwEnrollNumber, int dwFingerIndex, ref byte TmpData)
        {
            // C# forbids using a ref parameter inside a lambda. TmpData is the first byte of the
            // caller's template buffer, so the buffer is pinned and the SDK is given that byte
            // itself through its address, not a copy of it.
            fixed (byte* pinned = &TmpData)
            {
                // A fixed local cannot be captured by a lambda, so the address is copied into an
                // IntPtr, which can be captured and cast back to a byte pointer inside.
                var buffer = (IntPtr)pinned;
                // The pin lasts only until the fixed block exits, so the SDK call has to finish
                // within Execute. Any change the SDK makes through the ref lands directly in the
                // caller's buffer.
                return strategy.Execute(() => remoteSdk.SSR_SetUserTmpExt(dwMachineNumber, IsDeleted, dwEnrollNumber, dwFingerIndex, ref *(byte*)buffer), "SSR_SetUserTmpExt");
            }
        }

        public bool SSR_DelUserTmpExt(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex)
        {
            return strategy.Execute(() => remoteSdk.SSR_DelUserTmpExt(dwMachineNumber, dwEnrollNumber, dwFingerIndex), "SSR_DelUserTmpExt");
        }

        public bool SSR_DeleteEnrollDataExt(int dwMachineNumber, string dwEnrollNumber, int dwBackupNumber)
        {
            return strategy.Execute(() => remoteSdk.SSR_DeleteEnrollDataExt(dwMachineNumber, dwEnrollNumber, dwBackupNumber), "SSR_DeleteEnrollDataExt");
        }

        public bool SSR_GetWorkCode(int AWorkCode, out string Name)
        {
            // An out parameter cannot be assigned inside a lambda, so the lambda writes this
            // captured local instead. Starting it at null means Name comes back null if the
            // delegate is never run.
            string tempName = null;
            var result = strategy.Execute(() => remoteSdk.SSR_GetWorkCode(AWorkCode, out tempName), "SSR_GetWorkCode");
            // Copying after Execute returns picks up whatever the SDK call wrote, and it also
            // meets C#'s rule that every out parameter is assigned before returning.
            Name = tempName;
            return result;
        }

        public bool SSR_SetWorkCode(int AWorkCode, string Name)
        {
            return strategy.Execute(() => remoteSdk.SSR_SetWorkCode(AWorkCode, Name), "SSR_SetWorkCode");
        }
    }
}
