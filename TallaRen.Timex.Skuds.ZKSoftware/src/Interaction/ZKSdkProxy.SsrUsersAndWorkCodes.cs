/*
 * Forwards user-record, fingerprint-template, card-number, work-code and rule-reading calls to the
 * remote SDK object, each wrapped in a delegate and passed to strategy.Execute along with the
 * operation's name. A lambda cannot capture out or ref parameters, so methods with outputs capture
 * local temporaries and copy them into the out parameters after Execute returns. The two
 * byte-buffer methods pin the caller's first byte and pass its address into the lambda instead.
 * Execute's result is handed back to the caller as is.
 */
using TallaRen.Timex.Skuds.ZKSoftware.Interaction.OperationsStrategies;
using System;

namespace TallaRen.Timex.Skuds.ZKSoftware.Interaction
{
    /// <summary>
    /// Wraps the sdk zem COM object and runs every call through the operation strategy.
    /// This behaviour depends on the operation strategy and its current state.
    /// </summary>
    internal sealed partial class ZKSdkProxy : IRemoteZKSdk
    {
        /// <summary>
        /// Outputs are copied from the temporaries only after Execute returns. If the strategy does
        /// not run the delegate, the caller gets null names and passwords, zero privilege and false
        /// enabled. If Execute throws, nothing is copied.
        /// </summary>
        public bool SSR_GetAllUserInfo(int dwMachineNumber, out string dwEnrollNumber, out string Name, out string Password, out int Privilege, out bool Enabled)
        {
            // The temporaries need initial values because the compiler cannot prove that the
            // lambda ever runs before they are read.
            string tempdwEnrollNumber = null;
            string tempName = null;
            string tempPassword = null;
            int tempPrivilege = default(int);
            bool tempEnabled = default(bool);
            var res = strategy.Execute<bool>(() => remoteSdk.SSR_GetAllUserInfo(dwMachineNumber, out tempdwEnrollNumber, out tempName, out tempPassword, out tempPrivilege, out tempEnabled), "SSR_GetAllUserInfo");
            dwEnrollNumber = tempdwEnrollNumber;
            Name = tempName;
            Password = tempPassword;
            Privilege = tempPrivilege;
            Enabled = tempEnabled;
            return res;
        }

        /// <summary>
        /// The enroll number is an input here, so it is captured directly. Only the four user
        /// fields go through temporaries.
        /// </summary>
        public bool SSR_GetUserInfo(int dwMachineNumber, string dwEnrollNumber, out string Name, out string Password, out int Privilege, out bool Enabled)
        {
            string tempName = null;
            string tempPassword = null;
            int tempPrivilege = default(int);
            bool tempEnabled = default(bool);
            var res = strategy.Execute<bool>(() => remoteSdk.SSR_GetUserInfo(dwMachineNumber, dwEnrollNumber, out tempName, out tempPassword, out tempPrivilege, out tempEnabled), "SSR_GetUserInfo");
            Name = tempName;
            Password = tempPassword;
            Privilege = tempPrivilege;
            Enabled = tempEnabled;
            return res;
        }

        public unsafe bool SSR_GetUserTmp(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex, out byte TmpData, out int TmpLength)
        {
            // TmpData is the first byte of the caller's buffer: it is pinned and the SDK writes
            // the template into it through its address, TmpLength bytes long.
            int tempTmpLength = default(int);
            fixed (byte* pinned = &TmpData)
            {
                // A fixed pointer local cannot be used inside a lambda, so the address is copied
                // into an IntPtr. The lambda turns it back into a byte reference for the SDK's out
                // parameter. The pin only lasts for the fixed block, so the delegate must run
                // within Execute and must not be kept for later.
                var buffer = (IntPtr)pinned;
                var res = strategy.Execute<bool>(() => remoteSdk.SSR_GetUserTmp(dwMachineNumber, dwEnrollNumber, dwFingerIndex, out *(byte*)buffer, out tempTmpLength), "SSR_GetUserTmp");
                // Only the length goes through a temporary; the template bytes were already
                // written straight into the pinned caller buffer.
                TmpLength = tempTmpLength;
                return res;
            }
        }

        public bool SSR_GetUserTmpStr(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex, out string TmpData, out int TmpLength)
        {
            string tempTmpData = null;
            int tempTmpLength = default(int);
            // The string form of the template comes back through a captured temporary, so no
            // pinning is needed, unlike the byte overload.
            var res = strategy.Execute<bool>(() => remoteSdk.SSR_GetUserTmpStr(dwMachineNumber, dwEnrollNumber, dwFingerIndex, out tempTmpData, out tempTmpLength), "SSR_GetUserTmpStr");
            TmpData = tempTmpData;
            TmpLength = tempTmpLength;
            return res;
        }

        public bool SSR_DeleteEnrollData(int dwMachineNumber, string dwEnrollNumber, int dwBackupNumber)
        {
            // The backup number is passed through unchanged, so the SDK decides which stored
            // enrollment data is removed.
            return strategy.Execute<bool>(() => remoteSdk.SSR_DeleteEnrollData(dwMachineNumber, dwEnrollNumber, dwBackupNumber), "SSR_DeleteEnrollData");
        }

        public bool SSR_SetUserInfo(int dwMachineNumber, string dwEnrollNumber, string Name, string Password, int Privilege, bool Enabled)
        {
            return strategy.Execute<bool>(() => remoteSdk.SSR_SetUserInfo(dwMachineNumber, dwEnrollNumber, Name, Password, Privilege, Enabled), "SSR_SetUserInfo");
        }

        public unsafe bool SSR_SetUserTmp(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex, ref byte TmpData)
        {
            // A ref parameter cannot be captured by a lambda either. TmpData is the first byte of
            // the caller's template buffer, pinned and read by the SDK through its address.
            fixed (byte* pinned = &TmpData)
            {
                // This is the same address round-trip as in SSR_GetUserTmp. The SDK reads the
                // bytes through the ref, and the caller's buffer stays pinned until Execute
                // returns.
                var buffer = (IntPtr)pinned;
                return strategy.Execute<bool>(() => remoteSdk.SSR_SetUserTmp(dwMachineNumber, dwEnrollNumber, dwFingerIndex, ref *(byte*)buffer), "SSR_SetUserTmp");
            }
        }

        public bool SSR_SetUserTmpStr(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex, string TmpData)
        {
            return strategy.Execute<bool>(() => remoteSdk.SSR_SetUserTmpStr(dwMachineNumber, dwEnrollNumber, dwFingerIndex, TmpData), "SSR_SetUserTmpStr");
        }

        public bool SSR_DelUserTmp(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex)
        {
            return strategy.Execute<bool>(() => remoteSdk.SSR_DelUserTmp(dwMachineNumber, dwEnrollNumber, dwFingerIndex), "SSR_DelUserTmp");
        }

        public string get_STR_CardNumber(int Index)
        {
            return strategy.Execute<string>(() => remoteSdk.get_STR_CardNumber(Index), "get_STR_CardNumber");
        }

        public void set_STR_CardNumber(int Index, String pVal)
        {
            // Execute needs a return type, so the void setter is wrapped in a lambda that returns
            // a null string. That result is then thrown away.
            strategy.Execute<string>(() => { remoteSdk.set_STR_CardNumber(Index, pVal); return null;}, "set_STR_CardNumber");
        }

        public bool SetWorkCode(int WorkCodeID, int AWorkCode)
        {
            return strategy.Execute<bool>(() => remoteSdk.SetWorkCode(WorkCodeID, AWorkCode), "SetWorkCode");
        }

        public bool GetWorkCode(int WorkCodeID, out int AWorkCode)
        {
            int tempAWorkCode = default(int);
             // This uses the same temporary copy-out as the user-info methods. AWorkCode stays 0
             // if the delegate never runs.
             var res = strategy.Execute<bool>(() => remoteSdk.GetWorkCode(WorkCodeID, out tempAWorkCode), "GetWorkCode");
             AWorkCode = tempAWorkCode;
             return res;
        }

        public bool DeleteWorkCode(int WorkCodeID)
        {
            return strategy.Execute<bool>(() => remoteSdk.DeleteWorkCode(WorkCodeID), "DeleteWorkCode");
        }

        public bool ClearWorkCode()
        {
            // There is no parameter here, so unlike DeleteWorkCode the call has no ID to narrow
            // what the SDK clears.
            return strategy.Execute<bool>(() => remoteSdk.ClearWorkCode(), "ClearWorkCode");
        }

        public bool ReadAttRule(int dwMachineNumber)
        {
            // Only the success flag is returned. This method exposes no output of its own to the
            // caller.
            return strategy.Execute<bool>(() => remoteSdk.ReadAttRule(dwMachineNumber), "ReadAttRule");
        }

        public bool ReadDPTInfo(int dwMachineNumber)
        {
            return strategy.Execute<bool>(() => remoteSdk.ReadDPTInfo(dwMachineNumber), "ReadDPTInfo");
        }

        public bool SaveTheDataToFile(int dwMachineNumber, string TheFilePath, int FileFlag)
        {
            // The path and file flag are passed through unchanged, so checking them is left to the
            // SDK.
            return strategy.Execute<bool>(() => remoteSdk.SaveTheDataToFile(dwMachineNumber, TheFilePath, FileFlag), "SaveTheDataToFile");
        }

        public bool ReadTurnInfo(int dwMachineNumber)
        {
            // This follows the same pattern as ReadAttRule and ReadDPTInfo: a machine number goes
            // in and a bool comes back from the strategy.
            return strategy.Execute<bool>(() => remoteSdk.ReadTurnInfo(dwMachineNumber), "ReadTurnInfo");
        }
    }
}
