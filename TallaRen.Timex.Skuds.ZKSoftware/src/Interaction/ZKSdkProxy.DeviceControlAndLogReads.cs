/*
 * Exposes device-control, status and log-reading calls by wrapping each one in a lambda that calls
 * the same-named method on remoteSdk, then passing that lambda to this.strategy.Execute along with
 * the method's own name as a string. The strategy object decides how each call is carried out and
 * what it returns; these members add only argument plumbing. Methods with out or ref parameters
 * copy values through local variables, because C# lambdas cannot capture out or ref parameters
 * directly.
 */
using System;
using TallaRen.Timex.Skuds.ZKSoftware.Interaction.OperationsStrategies;

// ReSharper disable InconsistentNaming

namespace TallaRen.Timex.Skuds.ZKSoftware.Interaction
{
    internal sealed partial class ZKSdkProxy : IRemoteZKSdk, zkemkeeper.IZKEM, IDisposable
    {
        /// <summary>
        /// Every argument is forwarded unchanged and nothing is validated here, including the begin
        /// and end date-times split into separate year-to-second fields and the two trailing
        /// reserved values.
        /// </summary>
        public bool SSR_OutPutHTMLRep(int dwMachineNumber, string dwEnrollNumber, string AttFile, string UserFile, string DeptFile, string TimeClassFile, string AttruleFile, int BYear, int BMonth, int BDay, int BHour, int BMinute, int BSecond, int EYear, int EMonth, int EDay, int EHour, int EMinute, int ESecond, string TempPath, string OutFileName, int HTMLFlag, int resv1, string resv2)
        {
            return this.strategy.Execute(() => remoteSdk.SSR_OutPutHTMLRep(dwMachineNumber, dwEnrollNumber, AttFile, UserFile, DeptFile, TimeClassFile, AttruleFile, BYear, BMonth, BDay, BHour, BMinute, BSecond, EYear, EMonth, EDay, EHour, EMinute, ESecond, TempPath, OutFileName, HTMLFlag, resv1, resv2), "SSR_OutPutHTMLRep");
        }

        public bool ReadAOptions(string AOption, out string AValue)
        {
            // Starts as null so the local is definitely assigned before the lambda may write to
            // it; if the strategy returns without running the lambda, AValue comes back null.
            string tempAValue = null;
            var result = this.strategy.Execute(() => remoteSdk.ReadAOptions(AOption, out tempAValue), "ReadAOptions");
            // The out value is set only after Execute returns; if Execute throws, the method exits
            // by exception and the caller never sees AValue.
            AValue = tempAValue;
            return result;
        }

        public bool ReadRTLog(int dwMachineNumber)
        {
            return this.strategy.Execute(() => remoteSdk.ReadRTLog(dwMachineNumber), "ReadRTLog");
        }

        public bool GetRTLog(int dwMachineNumber)
        {
            return this.strategy.Execute(() => remoteSdk.GetRTLog(dwMachineNumber), "GetRTLog");
        }

        public bool ClearAdministrators(int dwMachineNumber)
        {
            return this.strategy.Execute(() => remoteSdk.ClearAdministrators(dwMachineNumber), "ClearAdministrators");
        }

        public bool DeleteEnrollData(int dwMachineNumber, int dwEnrollNumber, int dwEMachineNumber, int dwBackupNumber)
        {
            return this.strategy.Execute(() => remoteSdk.DeleteEnrollData(dwMachineNumber, dwEnrollNumber, dwEMachineNumber, dwBackupNumber), "DeleteEnrollData");
        }

        public bool ReadSuperLogData(int dwMachineNumber)
        {
            return this.strategy.Execute(() => remoteSdk.ReadSuperLogData(dwMachineNumber), "ReadSuperLogData");
        }

        public bool ReadAllSLogData(int dwMachineNumber)
        {
            return this.strategy.Execute(() => remoteSdk.ReadAllSLogData(dwMachineNumber), "ReadAllSLogData");
        }

        public bool ReadGeneralLogData(int dwMachineNumber)
        {
            return this.strategy.Execute(() => remoteSdk.ReadGeneralLogData(dwMachineNumber), "ReadGeneralLogData");
        }

        public bool ReadAllGLogData(int dwMachineNumber)
        {
            return this.strategy.Execute(() => remoteSdk.ReadAllGLogData(dwMachineNumber), "ReadAllGLogData");
        }

        /// <summary>
        /// Takes the same machine, enroll, enroll-machine and backup number quartet as
        /// DeleteEnrollData and ModifyPrivilege, plus the flag, and passes all of them straight
        /// through.
        /// </summary>
        public bool EnableUser(int dwMachineNumber, int dwEnrollNumber, int dwEMachineNumber, int dwBackupNumber, bool bFlag)
        {
            return this.strategy.Execute(() => remoteSdk.EnableUser(dwMachineNumber, dwEnrollNumber, dwEMachineNumber, dwBackupNumber, bFlag), "EnableUser");
        }

        public bool EnableDevice(int dwMachineNumber, bool bFlag)
        {
            return this.strategy.Execute(() => remoteSdk.EnableDevice(dwMachineNumber, bFlag), "EnableDevice");
        }

        public bool GetDeviceStatus(int dwMachineNumber, int dwStatus, ref int dwValue)
        {
            // The caller's value is copied in so the SDK receives it as input, then copied back
            // after the call, which gives the same in-and-out behaviour as passing dwValue
            // directly by ref.
            int tempdwValue = dwValue;
            var result = this.strategy.Execute(() => remoteSdk.GetDeviceStatus(dwMachineNumber, dwStatus, ref tempdwValue), "GetDeviceStatus");
            dwValue = tempdwValue;
            return result;
        }

        public bool GetDeviceInfo(int dwMachineNumber, int dwInfo, ref int dwValue)
        {
            // Uses the same copy-in, copy-back pattern as GetDeviceStatus; if the lambda is not
            // run, dwValue keeps the caller's original value.
            int tempdwValue = dwValue;
            var result = this.strategy.Execute(() => remoteSdk.GetDeviceInfo(dwMachineNumber, dwInfo, ref tempdwValue), "GetDeviceInfo");
            dwValue = tempdwValue;
            return result;
        }

        public bool SetDeviceInfo(int dwMachineNumber, int dwInfo, int dwValue)
        {
            return this.strategy.Execute(() => remoteSdk.SetDeviceInfo(dwMachineNumber, dwInfo, dwValue), "SetDeviceInfo");
        }

        public bool SetDeviceTime(int dwMachineNumber)
        {
            return this.strategy.Execute(() => remoteSdk.SetDeviceTime(dwMachineNumber), "SetDeviceTime");
        }

        public void PowerOnAllDevice()
        {
            // The strategy's result is discarded because this interface member returns void.
            this.strategy.Execute(() => remoteSdk.PowerOnAllDevice(), "PowerOnAllDevice");
        }

        public bool PowerOffDevice(int dwMachineNumber)
        {
            return this.strategy.Execute(() => remoteSdk.PowerOffDevice(dwMachineNumber), "PowerOffDevice");
        }

        public bool ModifyPrivilege(int dwMachineNumber, int dwEnrollNumber, int dwEMachineNumber, int dwBackupNumber, int dwMachinePrivilege)
        {
            return this.strategy.Execute(() => remoteSdk.ModifyPrivilege(dwMachineNumber, dwEnrollNumber, dwEMachineNumber, dwBackupNumber, dwMachinePrivilege), "ModifyPrivilege");
        }

        public void GetLastError(ref int dwErrorCode)
        {
            int tempdwErrorCode = dwErrorCode;
            // The result is discarded, so callers learn the outcome only through dwErrorCode,
            // which keeps its incoming value if the SDK does not overwrite it.
            this.strategy.Execute(() => remoteSdk.GetLastError(ref tempdwErrorCode), "GetLastError");
            dwErrorCode = tempdwErrorCode;
        }
    }
}
