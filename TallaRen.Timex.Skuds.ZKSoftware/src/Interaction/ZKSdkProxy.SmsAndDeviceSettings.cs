/*
 * Forwards device-settings, SMS, fingerprint-template and door-state calls to the object in
 * remoteSdk, running each one through strategy.Execute along with the operation's name as a
 * string. Every method has the same shape: it wraps the remote call in a lambda, hands that lambda
 * to the strategy, and returns the boolean the strategy yields. Methods with ref parameters first
 * copy those values into locals, because a C# lambda cannot capture a ref parameter. They copy the
 * locals back once Execute returns.
 */
using System;
namespace TallaRen.Timex.Skuds.ZKSoftware.Interaction {
    internal sealed partial class ZKSdkProxy : global::TallaRen.Timex.Skuds.ZKSoftware.Interaction.IRemoteZKSdk, zkemkeeper.IZKEM, global::System.IDisposable {
        /// <summary>
        /// TmpData2 and Size reach the lambda through tempTmpData2 and tempSize. The caller sees
        /// new values only after Execute returns, so if Execute throws, both ref arguments keep the
        /// values they had before the call.
        /// </summary>
        public bool FPTempConvertNewStr(string TmpData1, ref string TmpData2, ref int Size) { string tempTmpData2 = TmpData2; int tempSize = Size; bool n = strategy.Execute(() => { return remoteSdk.FPTempConvertNewStr(TmpData1, ref tempTmpData2, ref tempSize); } , "FPTempConvertNewStr");TmpData2 = tempTmpData2;Size = tempSize;return n;}
        /// <summary>
        /// In every method here, the string passed to Execute is exactly the method's own name.
        /// </summary>
        public bool ReadAllTemplate(int dwMachineNumber) { return strategy.Execute(() => { return remoteSdk.ReadAllTemplate(dwMachineNumber); } , "ReadAllTemplate");}
        public bool DisableDeviceWithTimeOut(int dwMachineNumber, int TimeOutSec) { return strategy.Execute(() => { return remoteSdk.DisableDeviceWithTimeOut(dwMachineNumber, TimeOutSec); } , "DisableDeviceWithTimeOut");}
        /// <summary>
        /// The date and time go through as six separate integers with no range checks in this
        /// proxy, so a month of 13, for example, reaches the remote SDK unchanged.
        /// </summary>
        public bool SetDeviceTime2(int dwMachineNumber, int dwYear, int dwMonth, int dwDay, int dwHour, int dwMinute, int dwSecond) { return strategy.Execute(() => { return remoteSdk.SetDeviceTime2(dwMachineNumber, dwYear, dwMonth, dwDay, dwHour, dwMinute, dwSecond); } , "SetDeviceTime2");}
        public bool ClearSLog(int dwMachineNumber) { return strategy.Execute(() => { return remoteSdk.ClearSLog(dwMachineNumber); } , "ClearSLog");}
        public bool RestartDevice(int dwMachineNumber) { return strategy.Execute(() => { return remoteSdk.RestartDevice(dwMachineNumber); } , "RestartDevice");}
        /// <summary>
        /// The incoming sMAC value is what the remote call receives, and its result replaces that
        /// value only after Execute completes.
        /// </summary>
        public bool GetDeviceMAC(int dwMachineNumber, ref string sMAC) { string tempsMAC = sMAC; bool n = strategy.Execute(() => { return remoteSdk.GetDeviceMAC(dwMachineNumber, ref tempsMAC); } , "GetDeviceMAC");sMAC = tempsMAC;return n;}
        public bool SetDeviceMAC(int dwMachineNumber, string sMAC) { return strategy.Execute(() => { return remoteSdk.SetDeviceMAC(dwMachineNumber, sMAC); } , "SetDeviceMAC");}
        public bool GetWiegandFmt(int dwMachineNumber, ref string sWiegandFmt) { string tempsWiegandFmt = sWiegandFmt; bool n = strategy.Execute(() => { return remoteSdk.GetWiegandFmt(dwMachineNumber, ref tempsWiegandFmt); } , "GetWiegandFmt");sWiegandFmt = tempsWiegandFmt;return n;}
        public bool SetWiegandFmt(int dwMachineNumber, string sWiegandFmt) { return strategy.Execute(() => { return remoteSdk.SetWiegandFmt(dwMachineNumber, sWiegandFmt); } , "SetWiegandFmt");}
        public bool ClearSMS(int dwMachineNumber) { return strategy.Execute(() => { return remoteSdk.ClearSMS(dwMachineNumber); } , "ClearSMS");}
        /// <summary>
        /// Four ref values round-trip here, written back in the order Tag, ValidMinutes, StartTime,
        /// Content. All four are assigned only after Execute returns, so an exception leaves every
        /// one of the caller's arguments untouched.
        /// </summary>
        public bool GetSMS(int dwMachineNumber, int ID, ref int Tag, ref int ValidMinutes, ref string StartTime, ref string Content) { int tempTag = Tag;int tempValidMinutes = ValidMinutes;string tempStartTime = StartTime;string tempContent = Content; bool n = strategy.Execute(() => { return remoteSdk.GetSMS(dwMachineNumber, ID, ref tempTag, ref tempValidMinutes, ref tempStartTime, ref tempContent); } , "GetSMS");Tag = tempTag;ValidMinutes = tempValidMinutes;StartTime = tempStartTime;Content = tempContent;return n;}
        public bool SetSMS(int dwMachineNumber, int ID, int Tag, int ValidMinutes, string StartTime, string Content) { return strategy.Execute(() => { return remoteSdk.SetSMS(dwMachineNumber, ID, Tag, ValidMinutes, StartTime, Content); } , "SetSMS");}
        public bool DeleteSMS(int dwMachineNumber, int ID) { return strategy.Execute(() => { return remoteSdk.DeleteSMS(dwMachineNumber, ID); } , "DeleteSMS");}
        public bool SetUserSMS(int dwMachineNumber, int dwEnrollNumber, int SMSID) { return strategy.Execute(() => { return remoteSdk.SetUserSMS(dwMachineNumber, dwEnrollNumber, SMSID); } , "SetUserSMS");}
        public bool DeleteUserSMS(int dwMachineNumber, int dwEnrollNumber, int SMSID) { return strategy.Execute(() => { return remoteSdk.DeleteUserSMS(dwMachineNumber, dwEnrollNumber, SMSID); } , "DeleteUserSMS");}
        /// <summary>
        /// CardFun uses the same single-value copy-in and copy-out as GetDeviceMAC, but for an
        /// integer.
        /// </summary>
        public bool GetCardFun(int dwMachineNumber, ref int CardFun) { int tempCardFun = CardFun; bool n = strategy.Execute(() => { return remoteSdk.GetCardFun(dwMachineNumber, ref tempCardFun); } , "GetCardFun");CardFun = tempCardFun;return n;}
        public bool ClearUserSMS(int dwMachineNumber) { return strategy.Execute(() => { return remoteSdk.ClearUserSMS(dwMachineNumber); } , "ClearUserSMS");}
        public bool SetDeviceCommPwd(int dwMachineNumber, int CommKey) { return strategy.Execute(() => { return remoteSdk.SetDeviceCommPwd(dwMachineNumber, CommKey); } , "SetDeviceCommPwd");}
        /// <summary>
        /// MachineNumberParam plays the role that dwMachineNumber plays elsewhere and is forwarded
        /// as the first argument. State is copied out and back like the other ref values.
        /// </summary>
        public bool GetDoorState(int MachineNumberParam, ref int State) { int tempState = State; bool n = strategy.Execute(() => { return remoteSdk.GetDoorState(MachineNumberParam, ref tempState); } , "GetDoorState");State = tempState;return n;}
    }
}
