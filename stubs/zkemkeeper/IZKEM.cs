// Stand-in for the zkemkeeper COM SDK of ZK standalone terminals (interop assembly zkemkeeper). There is no COM
// here: IZKEM is a plain interface and CZKEM a managed class that talks to the simulated terminals of ZKTerminal.cs.
namespace zkemkeeper
{
    /// <summary>
    /// The SDK's interface: the members 022's ZKSdkProxy forwards, and the connection, refresh, face and time zone
    /// calls its terminal layer makes.
    /// </summary>
    public interface IZKEM
    {
        bool ReadMark { get; set; }
        int CommPort { get; set; }
        int ConvertBIG5 { get; set; }
        int BASE64 { get; set; }
        uint PIN2 { get; set; }
        int AccGroup { get; set; }
        int PINWidth { get; }
        int MachineNumber { get; set; }
        int SSRPin { get; }
        int PullMode { get; set; }

        /// <summary>
        /// In the interop interface, the order of declaration fixes the COM vtable. Here there is
        /// no COM, so the order of members, and this group placed ahead of the rest, has no effect.
        /// </summary>
        bool Connect_Net(string IPAdd, int Portl);
        void Disconnect();
        bool RefreshData(int dwMachineNumber);
        bool SetUserFaceStr(int dwMachineNumber, string dwEnrollNumber, int dwFaceIndex, string TmpData, int TmpLength);
        bool DelUserFace(int dwMachineNumber, string dwEnrollNumber, int dwFaceIndex);
        bool SetTZInfo(int dwMachineNumber, int TZIndex, string TZ);
        bool SSR_SetUserTZStr(int dwMachineNumber, string dwEnrollNumber, string TZs);

        bool SSR_DeleteUserSMS(int dwMachineNumber, string dwEnrollNumber, int SMSID);
        bool IsTFTMachine(int dwMachineNumber);
        bool SSR_EnableUser(int dwMachineNumber, string dwEnrollNumber, bool bFlag);
        bool SendCMDMsg(int dwMachineNumber, int Param1, int Param2);
        bool SendFile(int dwMachineNumber, string FileName);
        bool SetLanguageByID(int dwMachineNumber, int LanguageID, string Language);
        bool ReadFile(int dwMachineNumber, string FileName, string FilePath);
        bool SetLastCount(int count);
        bool SetCustomizeAttState(int dwMachineNumber, int StateID, int NewState);
        bool DelCustomizeAttState(int dwMachineNumber, int StateID);
        bool EnableCustomizeAttState(int dwMachineNumber, int StateID, int Enable);
        bool SetCustomizeVoice(int dwMachineNumber, int VoiceID, string FileName);
        bool DelCustomizeVoice(int dwMachineNumber, int VoiceID);
        bool EnableCustomizeVoice(int dwMachineNumber, int VoiceID, int Enable);
        bool StartEnrollEx(string UserID, int FingerID, int Flag);
        bool SSR_SetUserTmpExt(int dwMachineNumber, int IsDeleted, string dwEnrollNumber, int dwFingerIndex, ref byte TmpData);
        bool SSR_DelUserTmpExt(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex);
        bool SSR_DeleteEnrollDataExt(int dwMachineNumber, string dwEnrollNumber, int dwBackupNumber);
        bool SSR_GetWorkCode(int AWorkCode, out string Name);
        bool SSR_SetWorkCode(int AWorkCode, string Name);
        int get_CardNumber(int Index);
        void set_CardNumber(int Index, int pVal);
        bool CaptureImage(bool FullImage, ref int Width, ref int Height, ref byte Image, string ImageFile);
        bool UpdateFirmware(string FirmwareFile);
        bool StartEnroll(int UserID, int FingerID);
        bool StartVerify(int UserID, int FingerID);
        bool StartIdentify();
        bool CancelOperation();
        bool QueryState(ref int State);
        bool BackupData(string DataFile);
        bool RestoreData(string DataFile);
        bool WriteLCD(int Row, int Col, string Text);
        bool ClearLCD();
        bool Beep(int DelayMS);
        bool PlayVoice(int Position, int Length);
        bool PlayVoiceByIndex(int Index);
        bool EnableClock(int Enabled);
        bool GetUserIDByPIN2(int PIN2Param, ref int UserID);
        bool GetPIN2(int UserID, ref int PIN2Param);
        bool FPTempConvertNew(ref byte TmpData1, ref byte TmpData2, ref int Size);
        bool FPTempConvertNewStr(string TmpData1, ref string TmpData2, ref int Size);
        bool ReadAllTemplate(int dwMachineNumber);
        bool DisableDeviceWithTimeOut(int dwMachineNumber, int TimeOutSec);
        bool SetDeviceTime2(int dwMachineNumber, int dwYear, int dwMonth, int dwDay, int dwHour, int dwMinute, int dwSecond);
        bool ClearSLog(int dwMachineNumber);
        bool RestartDevice(int dwMachineNumber);
        bool GetDeviceMAC(int dwMachineNumber, ref string sMAC);
        bool SetDeviceMAC(int dwMachineNumber, string sMAC);
        bool GetWiegandFmt(int dwMachineNumber, ref string sWiegandFmt);
        bool SetWiegandFmt(int dwMachineNumber, string sWiegandFmt);
        bool ClearSMS(int dwMachineNumber);
        bool GetSMS(int dwMachineNumber, int ID, ref int Tag, ref int ValidMinutes, ref string StartTime, ref string Content);
        bool SetSMS(int dwMachineNumber, int ID, int Tag, int ValidMinutes, string StartTime, string Content);
        bool DeleteSMS(int dwMachineNumber, int ID);
        bool SetUserSMS(int dwMachineNumber, int dwEnrollNumber, int SMSID);
        bool DeleteUserSMS(int dwMachineNumber, int dwEnrollNumber, int SMSID);
        bool GetCardFun(int dwMachineNumber, ref int CardFun);
        bool ClearUserSMS(int dwMachineNumber);
        bool SetDeviceCommPwd(int dwMachineNumber, int CommKey);
        bool GetDoorState(int MachineNumberParam, ref int State);
        bool GetVendor(ref string strVendor);
        bool GetSensorSN(int dwMachineNumber, ref string SensorSN);
        bool ReadCustData(int dwMachineNumber, ref string CustData);
        bool WriteCustData(int dwMachineNumber, string CustData);
        bool BeginBatchUpdate(int dwMachineNumber, int UpdateFlag);
        bool BatchUpdate(int dwMachineNumber);
        bool ClearData(int dwMachineNumber, int DataFlag);
        bool GetDataFile(int dwMachineNumber, int DataFlag, string FileName);
        bool WriteCard(int dwMachineNumber, int dwEnrollNumber, int dwFingerIndex1, ref byte TmpData1, int dwFingerIndex2, ref byte TmpData2, int dwFingerIndex3, ref byte TmpData3, int dwFingerIndex4, ref byte TmpData4);
        bool GetGeneralExtLogData(int dwMachineNumber, ref int dwEnrollNumber, ref int dwVerifyMode, ref int dwInOutMode, ref int dwYear, ref int dwMonth, ref int dwDay, ref int dwHour, ref int dwMinute, ref int dwSecond, ref int dwWorkCode, ref int dwReserved);
        bool EmptyCard(int dwMachineNumber);
        bool GetDeviceStrInfo(int dwMachineNumber, int dwInfo, out string Value);
        bool GetSysOption(int dwMachineNumber, string Option, out string Value);
        bool SetUserInfoEx(int dwMachineNumber, int dwEnrollNumber, int VerifyStyle, ref byte Reserved);
        bool GetUserInfoEx(int dwMachineNumber, int dwEnrollNumber, out int VerifyStyle, out byte Reserved);
        bool DeleteUserInfoEx(int dwMachineNumber, int dwEnrollNumber);
        bool SSR_GetGeneralLogData(int dwMachineNumber, out string dwEnrollNumber, out int dwVerifyMode, out int dwInOutMode, out int dwYear, out int dwMonth, out int dwDay, out int dwHour, out int dwMinute, out int dwSecond, ref int dwWorkCode);
        bool SSR_GetAllUserInfo(int dwMachineNumber, out string dwEnrollNumber, out string Name, out string Password, out int Privilege, out bool Enabled);
        bool SSR_GetUserInfo(int dwMachineNumber, string dwEnrollNumber, out string Name, out string Password, out int Privilege, out bool Enabled);
        bool SSR_GetUserTmp(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex, out byte TmpData, out int TmpLength);
        bool SSR_GetUserTmpStr(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex, out string TmpData, out int TmpLength);
        bool SSR_DeleteEnrollData(int dwMachineNumber, string dwEnrollNumber, int dwBackupNumber);
        bool SSR_SetUserInfo(int dwMachineNumber, string dwEnrollNumber, string Name, string Password, int Privilege, bool Enabled);
        bool SSR_SetUserTmp(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex, ref byte TmpData);
        bool SSR_SetUserTmpStr(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex, string TmpData);
        bool SSR_DelUserTmp(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex);
        string get_STR_CardNumber(int Index);
        void set_STR_CardNumber(int Index, string pVal);
        bool SetWorkCode(int WorkCodeID, int AWorkCode);
        bool GetWorkCode(int WorkCodeID, out int AWorkCode);
        bool DeleteWorkCode(int WorkCodeID);
        bool ClearWorkCode();
        bool ReadAttRule(int dwMachineNumber);
        bool ReadDPTInfo(int dwMachineNumber);
        bool SaveTheDataToFile(int dwMachineNumber, string TheFilePath, int FileFlag);
        bool ReadTurnInfo(int dwMachineNumber);
        bool SSR_OutPutHTMLRep(int dwMachineNumber, string dwEnrollNumber, string AttFile, string UserFile, string DeptFile, string TimeClassFile, string AttruleFile, int BYear, int BMonth, int BDay, int BHour, int BMinute, int BSecond, int EYear, int EMonth, int EDay, int EHour, int EMinute, int ESecond, string TempPath, string OutFileName, int HTMLFlag, int resv1, string resv2);
        bool ReadAOptions(string AOption, out string AValue);
        bool ReadRTLog(int dwMachineNumber);
        bool GetRTLog(int dwMachineNumber);
        bool ClearAdministrators(int dwMachineNumber);
        bool DeleteEnrollData(int dwMachineNumber, int dwEnrollNumber, int dwEMachineNumber, int dwBackupNumber);
        bool ReadSuperLogData(int dwMachineNumber);
        bool ReadAllSLogData(int dwMachineNumber);
        bool ReadGeneralLogData(int dwMachineNumber);
        bool ReadAllGLogData(int dwMachineNumber);
        bool EnableUser(int dwMachineNumber, int dwEnrollNumber, int dwEMachineNumber, int dwBackupNumber, bool bFlag);
        bool EnableDevice(int dwMachineNumber, bool bFlag);
        bool GetDeviceStatus(int dwMachineNumber, int dwStatus, ref int dwValue);
        bool GetDeviceInfo(int dwMachineNumber, int dwInfo, ref int dwValue);
        bool SetDeviceInfo(int dwMachineNumber, int dwInfo, int dwValue);
        bool SetDeviceTime(int dwMachineNumber);
        void PowerOnAllDevice();
        bool PowerOffDevice(int dwMachineNumber);
        bool ModifyPrivilege(int dwMachineNumber, int dwEnrollNumber, int dwEMachineNumber, int dwBackupNumber, int dwMachinePrivilege);
        void GetLastError(ref int dwErrorCode);
        bool GetEnrollData(int dwMachineNumber, int dwEnrollNumber, int dwEMachineNumber, int dwBackupNumber, ref int dwMachinePrivilege, ref int dwEnrollData, ref int dwPassWord);
        bool SetEnrollData(int dwMachineNumber, int dwEnrollNumber, int dwEMachineNumber, int dwBackupNumber, int dwMachinePrivilege, ref int dwEnrollData, int dwPassWord);
        bool GetDeviceTime(int dwMachineNumber, ref int dwYear, ref int dwMonth, ref int dwDay, ref int dwHour, ref int dwMinute, ref int dwSecond);
        bool GetGeneralLogData(int dwMachineNumber, ref int dwTMachineNumber, ref int dwEnrollNumber, ref int dwEMachineNumber, ref int dwVerifyMode, ref int dwInOutMode, ref int dwYear, ref int dwMonth, ref int dwDay, ref int dwHour, ref int dwMinute);
        bool GetSuperLogData(int dwMachineNumber, ref int dwTMachineNumber, ref int dwSEnrollNumber, ref int Params4, ref int Params1, ref int Params2, ref int dwManipulation, ref int Params3, ref int dwYear, ref int dwMonth, ref int dwDay, ref int dwHour, ref int dwMinute);
        bool GetAllSLogData(int dwMachineNumber, ref int dwTMachineNumber, ref int dwSEnrollNumber, ref int Params4, ref int Params1, ref int Params2, ref int dwManipulation, ref int Params3, ref int dwYear, ref int dwMonth, ref int dwDay, ref int dwHour, ref int dwMinute);
        bool GetAllGLogData(int dwMachineNumber, ref int dwTMachineNumber, ref int dwEnrollNumber, ref int dwEMachineNumber, ref int dwVerifyMode, ref int dwInOutMode, ref int dwYear, ref int dwMonth, ref int dwDay, ref int dwHour, ref int dwMinute);
        void ConvertPassword(int dwSrcPSW, ref int dwDestPSW, int dwLength);
        bool ReadAllUserID(int dwMachineNumber);
        bool GetAllUserID(int dwMachineNumber, ref int dwEnrollNumber, ref int dwEMachineNumber, ref int dwBackupNumber, ref int dwMachinePrivilege, ref int dwEnable);
        bool GetSerialNumber(int dwMachineNumber, out string dwSerialNumber);
        bool ClearKeeperData(int dwMachineNumber);
        int GetBackupNumber(int dwMachineNumber);
        bool GetProductCode(int dwMachineNumber, out string lpszProductCode);
        bool GetFirmwareVersion(int dwMachineNumber, ref string strVersion);
        bool GetHIDEventCardNumAsStr(out string strHIDEventCardNum);
        bool GetStrCardNumber(out string ACardNumber);
    }
}
