// Stand-in for the zkemkeeper SDK's COM class CZKEM. No COM or network exists here: an object connects to the
// ZKTerminal plugged in at the address given to Connect_Net and does on it the work each implemented member names;
// calls between BeginBatchUpdate and BatchUpdate are kept and applied together on the commit. Members that no part
// of the project calls are not simulated and throw NotSupportedException.
// Error codes of GetLastError: -1 not connected (no terminal at the address, or it restarted), -4 data refused
// (malformed template or time zone, unknown user or zone, unreadable file), -100 the answer of a batch commit was
// lost on the network (ZKTerminal.LoseBatchCommits).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace zkemkeeper
{
    public class CZKEM : IZKEM, IDisposable
    {
        public const int ErrorNotConnected = -1;

        public const int ErrorDataRefused = -4;

        public const int ErrorNetworkTimeout = -100;

        private ZKTerminal terminal;

        private int generation;

        private int lastError;

        private bool broken;

        private List<Func<ZKTerminal, bool>> batch;

        private string cardNumber = string.Empty;

        private Queue<KeyValuePair<string, ZKUser>> readUsers = new Queue<KeyValuePair<string, ZKUser>>();

        #region Connection

        public bool Connect_Net(string IPAdd, int Portl)
        {
            Disconnect();
            var found = ZKTerminal.At(IPAdd, Portl);
            if (found == null)
            {
                lastError = ErrorNotConnected;
                return false;
            }

            return Call(ignored => true, found);
        }

        public void Disconnect()
        {
            if (IsConnected)
            {
                terminal.Connections--;
            }

            terminal = null;
            batch = null;
        }

        public void Dispose()
        {
            Disconnect();
        }

        public void GetLastError(ref int dwErrorCode)
        {
            dwErrorCode = lastError;
        }

        private bool IsConnected => terminal != null && generation == terminal.Restarts;

        /// <summary>
        /// Runs one call on the terminal: on the one being connected to, else on the connected one.
        /// </summary>
        private bool Call(Func<ZKTerminal, bool> action, ZKTerminal connecting = null)
        {
            if (broken)
            {
                throw new InvalidComObjectException("The SDK object's server has gone away.");
            }

            var target = connecting ?? (IsConnected ? terminal : null);
            if (target == null)
            {
                lastError = ErrorNotConnected;
                return false;
            }

            lock (target)
            {
                if (target.TakeCrash())
                {
                    broken = true;
                    throw new COMException("The remote procedure call failed.");
                }

                if (connecting != null)
                {
                    terminal = connecting;
                    generation = connecting.Restarts;
                    connecting.Connections++;
                }

                lastError = 0;
                return action(target);
            }
        }

        /// <summary>
        /// A call that changes the terminal's data: kept while a batch is open.
        /// </summary>
        private bool Write(Func<ZKTerminal, bool> action)
        {
            if (batch == null || broken || !IsConnected)
            {
                return Call(action);
            }

            batch.Add(action);
            return true;
        }

        private bool Refuse()
        {
            lastError = ErrorDataRefused;
            return false;
        }

        private bool WithUser(ZKTerminal target, string enrollNumber, Action<ZKUser> action)
        {
            var user = target.User(enrollNumber);
            if (user == null)
            {
                return Refuse();
            }

            action(user);
            return true;
        }

        private static bool IsTemplate(string template)
        {
            try
            {
                return !string.IsNullOrEmpty(template) && Convert.FromBase64String(template).Length > 0;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        private static NotSupportedException NotSimulated()
        {
            return new NotSupportedException("This zkemkeeper member is not simulated by the stand-in.");
        }

        #endregion

        #region Device

        public bool EnableDevice(int dwMachineNumber, bool bFlag)
        {
            return Call(target => { target.Enabled = bFlag; return true; });
        }

        /// <summary>
        /// Makes the terminal use the data written to it; the stand-in's data is in use at once.
        /// </summary>
        public bool RefreshData(int dwMachineNumber)
        {
            return Call(target => true);
        }

        public bool RestartDevice(int dwMachineNumber)
        {
            return Call(target => { target.Restart(); return true; });
        }

        /// <summary>
        /// Status 2 is the number of users.
        /// </summary>
        public bool GetDeviceStatus(int dwMachineNumber, int dwStatus, ref int dwValue)
        {
            var value = dwValue;
            var result = Call(target =>
            {
                // Every status but 2 is refused here with error -4. The SDK also answers other
                // status codes, such as counts of administrators, fingerprints and attendance
                // records.
                if (dwStatus != 2)
                {
                    return Refuse();
                }

                value = target.Users.Count;
                return true;
            });
            dwValue = value;
            return result;
        }

        public bool BeginBatchUpdate(int dwMachineNumber, int UpdateFlag)
        {
            return Call(target => { batch = new List<Func<ZKTerminal, bool>>(); return true; });
        }

        /// <summary>
        /// Applies the kept calls; false when the answer was lost (nothing applied) or a call was refused (the
        /// others applied).
        /// </summary>
        public bool BatchUpdate(int dwMachineNumber)
        {
            var calls = batch ?? new List<Func<ZKTerminal, bool>>();
            batch = null;
            return Call(target =>
            {
                if (target.TakeLostCommit())
                {
                    lastError = ErrorNetworkTimeout;
                    return false;
                }

                if (calls.Select(call => call(target)).ToList().All(item => item))
                {
                    return true;
                }

                lastError = ErrorDataRefused;
                return false;
            });
        }

        /// <summary>
        /// Data flag 5 empties the terminal of its users and all their data.
        /// </summary>
        public bool ClearData(int dwMachineNumber, int DataFlag)
        {
            return Write(target =>
            {
                // Only flag 5 is taken here. The SDK also clears other data, such as attendance
                // records, fingerprint templates or operation records, under other flags, which
                // this stub refuses with -4.
                if (DataFlag != 5)
                {
                    return Refuse();
                }

                target.ClearUsers();
                return true;
            });
        }

        /// <summary>
        /// Stores the file under its name (user photos are named after the enroll number).
        /// </summary>
        public bool SendFile(int dwMachineNumber, string FileName)
        {
            return Call(target =>
            {
                if (!File.Exists(FileName))
                {
                    return Refuse();
                }

                target.Files[Path.GetFileName(FileName)] = File.ReadAllBytes(FileName);
                return true;
            });
        }

        #endregion

        #region Users

        /// <summary>
        /// Gives back only the last value passed to set_STR_CardNumber. In the SDK, after
        /// SSR_GetAllUserInfo or SSR_GetUserInfo it gives the card number of the user just read;
        /// this stub's SSR_GetAllUserInfo never sets it.
        /// </summary>
        public string get_STR_CardNumber(int Index)
        {
            return cardNumber;
        }

        /// <summary>
        /// The card number that the next SSR_SetUserInfo gives its user.
        /// </summary>
        public void set_STR_CardNumber(int Index, string pVal)
        {
            cardNumber = pVal ?? string.Empty;
        }

        public bool SSR_SetUserInfo(int dwMachineNumber, string dwEnrollNumber, string Name, string Password, int Privilege, bool Enabled)
        {
            var card = cardNumber;
            return Write(target =>
            {
                var user = target.User(dwEnrollNumber) ?? (target.Users[dwEnrollNumber] = new ZKUser());
                user.Name = Name;
                user.Password = Password;
                user.Privilege = Privilege;
                user.Enabled = Enabled;
                user.CardNumber = card;
                return true;
            });
        }

        public bool SetUserInfoEx(int dwMachineNumber, int dwEnrollNumber, int VerifyStyle, ref byte Reserved)
        {
            return Write(target => WithUser(target, dwEnrollNumber.ToString(), user => user.VerifyStyle = VerifyStyle));
        }

        /// <summary>
        /// Backup number 12 deletes the user with all his data, 0 to 9 the template of that finger.
        /// </summary>
        public bool SSR_DeleteEnrollData(int dwMachineNumber, string dwEnrollNumber, int dwBackupNumber)
        {
            return Write(target =>
            {
                if (dwBackupNumber == 12)
                {
                    target.RemoveUser(dwEnrollNumber);
                    return true;
                }

                // Backup numbers 10 and 11 are refused here. The SDK takes 10 to delete the user's
                // password and 11 to delete all of the user's fingerprints.
                return dwBackupNumber >= 0 && dwBackupNumber <= 9
                    ? WithUser(target, dwEnrollNumber, user => user.Templates.Remove(dwBackupNumber))
                    : Refuse();
            });
        }

        /// <summary>
        /// Takes the list of users that SSR_GetAllUserInfo then hands out one by one.
        /// </summary>
        public bool ReadAllUserID(int dwMachineNumber)
        {
            return Call(target =>
            {
                readUsers = new Queue<KeyValuePair<string, ZKUser>>(target.Users.ToList());
                return true;
            });
        }

        public bool SSR_GetAllUserInfo(int dwMachineNumber, out string dwEnrollNumber, out string Name, out string Password, out int Privilege, out bool Enabled)
        {
            var next = default(KeyValuePair<string, ZKUser>);
            var result = Call(target =>
            {
                if (readUsers.Count == 0)
                {
                    return false;
                }

                next = readUsers.Dequeue();
                return true;
            });
            dwEnrollNumber = next.Key;
            Name = next.Value?.Name;
            Password = next.Value?.Password;
            Privilege = next.Value?.Privilege ?? 0;
            Enabled = next.Value?.Enabled ?? false;
            return result;
        }

        public bool SSR_SetUserTmpStr(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex, string TmpData)
        {
            return Write(target => IsTemplate(TmpData)
                ? WithUser(target, dwEnrollNumber, user => user.Templates[dwFingerIndex] = TmpData)
                : Refuse());
        }

        public bool SSR_DelUserTmpExt(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex)
        {
            return Write(target => WithUser(target, dwEnrollNumber, user => user.Templates.Remove(dwFingerIndex)));
        }

        public bool SetUserFaceStr(int dwMachineNumber, string dwEnrollNumber, int dwFaceIndex, string TmpData, int TmpLength)
        {
            return Write(target => IsTemplate(TmpData)
                ? WithUser(target, dwEnrollNumber, user => user.Faces[dwFaceIndex] = TmpData)
                : Refuse());
        }

        public bool DelUserFace(int dwMachineNumber, string dwEnrollNumber, int dwFaceIndex)
        {
            return Write(target => WithUser(target, dwEnrollNumber, user => user.Faces.Remove(dwFaceIndex)));
        }

        #endregion

        #region Time zones

        /// <summary>
        /// A time zone is 7 days (Sunday first) of start and end as HHmm, 56 digits; all zeros deletes the zone.
        /// </summary>
        public bool SetTZInfo(int dwMachineNumber, int TZIndex, string TZ)
        {
            return Write(target =>
            {
                if (TZ == null || TZ.Length != 56 || !TZ.All(char.IsDigit))
                {
                    return Refuse();
                }

                if (TZ.All(item => item == '0'))
                {
                    target.RemoveTimeZone(TZIndex);
                }
                else
                {
                    target.TimeZones[TZIndex] = TZ;
                }

                return true;
            });
        }

        /// <summary>
        /// The user's time zones as indexes joined by ':'; empty for none. Each must be a zone of the terminal.
        /// </summary>
        public bool SSR_SetUserTZStr(int dwMachineNumber, string dwEnrollNumber, string TZs)
        {
            return Write(target =>
            {
                var zones = (TZs ?? string.Empty).Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
                return zones.All(target.TimeZones.ContainsKey)
                    ? WithUser(target, dwEnrollNumber, user => user.TimeZones = zones)
                    : Refuse();
            });
        }

        #endregion

        #region Settings

        public bool ReadMark { get; set; }

        public int CommPort { get; set; }

        public int ConvertBIG5 { get; set; }

        public int BASE64 { get; set; }

        public uint PIN2 { get; set; }

        public int AccGroup { get; set; }

        /// <summary>
        /// Reading PINWidth or SSRPin throws in this stub. In the SDK these read a value.
        /// </summary>
        public int PINWidth => throw NotSimulated();

        public int MachineNumber { get; set; }

        public int SSRPin => throw NotSimulated();

        public int PullMode { get; set; }

        #endregion

        #region Not simulated

        /// <summary>
        /// Each of these throws NotSupportedException. The SDK runs the call instead, and reports a
        /// failure through its bool result and GetLastError.
        /// </summary>
        public bool SSR_DeleteUserSMS(int dwMachineNumber, string dwEnrollNumber, int SMSID) => throw NotSimulated();
        public bool IsTFTMachine(int dwMachineNumber) => throw NotSimulated();
        public bool SSR_EnableUser(int dwMachineNumber, string dwEnrollNumber, bool bFlag) => throw NotSimulated();
        public bool SendCMDMsg(int dwMachineNumber, int Param1, int Param2) => throw NotSimulated();
        public bool SetLanguageByID(int dwMachineNumber, int LanguageID, string Language) => throw NotSimulated();
        public bool ReadFile(int dwMachineNumber, string FileName, string FilePath) => throw NotSimulated();
        public bool SetLastCount(int count) => throw NotSimulated();
        public bool SetCustomizeAttState(int dwMachineNumber, int StateID, int NewState) => throw NotSimulated();
        public bool DelCustomizeAttState(int dwMachineNumber, int StateID) => throw NotSimulated();
        public bool EnableCustomizeAttState(int dwMachineNumber, int StateID, int Enable) => throw NotSimulated();
        public bool SetCustomizeVoice(int dwMachineNumber, int VoiceID, string FileName) => throw NotSimulated();
        public bool DelCustomizeVoice(int dwMachineNumber, int VoiceID) => throw NotSimulated();
        public bool EnableCustomizeVoice(int dwMachineNumber, int VoiceID, int Enable) => throw NotSimulated();
        public bool StartEnrollEx(string UserID, int FingerID, int Flag) => throw NotSimulated();
        public bool SSR_SetUserTmpExt(int dwMachineNumber, int IsDeleted, string dwEnrollNumber, int dwFingerIndex, ref byte TmpData) => throw NotSimulated();
        public bool SSR_DeleteEnrollDataExt(int dwMachineNumber, string dwEnrollNumber, int dwBackupNumber) => throw NotSimulated();
        public bool SSR_GetWorkCode(int AWorkCode, out string Name) => throw NotSimulated();
        public bool SSR_SetWorkCode(int AWorkCode, string Name) => throw NotSimulated();
        public int get_CardNumber(int Index) => throw NotSimulated();
        public void set_CardNumber(int Index, int pVal) => throw NotSimulated();
        public bool CaptureImage(bool FullImage, ref int Width, ref int Height, ref byte Image, string ImageFile) => throw NotSimulated();
        public bool UpdateFirmware(string FirmwareFile) => throw NotSimulated();
        public bool StartEnroll(int UserID, int FingerID) => throw NotSimulated();
        public bool StartVerify(int UserID, int FingerID) => throw NotSimulated();
        public bool StartIdentify() => throw NotSimulated();
        public bool CancelOperation() => throw NotSimulated();
        public bool QueryState(ref int State) => throw NotSimulated();
        public bool BackupData(string DataFile) => throw NotSimulated();
        public bool RestoreData(string DataFile) => throw NotSimulated();
        public bool WriteLCD(int Row, int Col, string Text) => throw NotSimulated();
        public bool ClearLCD() => throw NotSimulated();
        public bool Beep(int DelayMS) => throw NotSimulated();
        public bool PlayVoice(int Position, int Length) => throw NotSimulated();
        public bool PlayVoiceByIndex(int Index) => throw NotSimulated();
        public bool EnableClock(int Enabled) => throw NotSimulated();
        public bool GetUserIDByPIN2(int PIN2Param, ref int UserID) => throw NotSimulated();
        public bool GetPIN2(int UserID, ref int PIN2Param) => throw NotSimulated();
        public bool FPTempConvertNew(ref byte TmpData1, ref byte TmpData2, ref int Size) => throw NotSimulated();
        public bool FPTempConvertNewStr(string TmpData1, ref string TmpData2, ref int Size) => throw NotSimulated();
        public bool ReadAllTemplate(int dwMachineNumber) => throw NotSimulated();
        public bool DisableDeviceWithTimeOut(int dwMachineNumber, int TimeOutSec) => throw NotSimulated();
        public bool SetDeviceTime2(int dwMachineNumber, int dwYear, int dwMonth, int dwDay, int dwHour, int dwMinute, int dwSecond) => throw NotSimulated();
        public bool ClearSLog(int dwMachineNumber) => throw NotSimulated();
        public bool GetDeviceMAC(int dwMachineNumber, ref string sMAC) => throw NotSimulated();
        public bool SetDeviceMAC(int dwMachineNumber, string sMAC) => throw NotSimulated();
        public bool GetWiegandFmt(int dwMachineNumber, ref string sWiegandFmt) => throw NotSimulated();
        public bool SetWiegandFmt(int dwMachineNumber, string sWiegandFmt) => throw NotSimulated();
        public bool ClearSMS(int dwMachineNumber) => throw NotSimulated();
        public bool GetSMS(int dwMachineNumber, int ID, ref int Tag, ref int ValidMinutes, ref string StartTime, ref string Content) => throw NotSimulated();
        public bool SetSMS(int dwMachineNumber, int ID, int Tag, int ValidMinutes, string StartTime, string Content) => throw NotSimulated();
        public bool DeleteSMS(int dwMachineNumber, int ID) => throw NotSimulated();
        public bool SetUserSMS(int dwMachineNumber, int dwEnrollNumber, int SMSID) => throw NotSimulated();
        public bool DeleteUserSMS(int dwMachineNumber, int dwEnrollNumber, int SMSID) => throw NotSimulated();
        public bool GetCardFun(int dwMachineNumber, ref int CardFun) => throw NotSimulated();
        public bool ClearUserSMS(int dwMachineNumber) => throw NotSimulated();
        public bool SetDeviceCommPwd(int dwMachineNumber, int CommKey) => throw NotSimulated();
        public bool GetDoorState(int MachineNumberParam, ref int State) => throw NotSimulated();
        public bool GetVendor(ref string strVendor) => throw NotSimulated();
        public bool GetSensorSN(int dwMachineNumber, ref string SensorSN) => throw NotSimulated();
        public bool ReadCustData(int dwMachineNumber, ref string CustData) => throw NotSimulated();
        public bool WriteCustData(int dwMachineNumber, string CustData) => throw NotSimulated();
        public bool GetDataFile(int dwMachineNumber, int DataFlag, string FileName) => throw NotSimulated();
        public bool WriteCard(int dwMachineNumber, int dwEnrollNumber, int dwFingerIndex1, ref byte TmpData1, int dwFingerIndex2, ref byte TmpData2, int dwFingerIndex3, ref byte TmpData3, int dwFingerIndex4, ref byte TmpData4) => throw NotSimulated();
        public bool GetGeneralExtLogData(int dwMachineNumber, ref int dwEnrollNumber, ref int dwVerifyMode, ref int dwInOutMode, ref int dwYear, ref int dwMonth, ref int dwDay, ref int dwHour, ref int dwMinute, ref int dwSecond, ref int dwWorkCode, ref int dwReserved) => throw NotSimulated();
        public bool EmptyCard(int dwMachineNumber) => throw NotSimulated();
        public bool GetDeviceStrInfo(int dwMachineNumber, int dwInfo, out string Value) => throw NotSimulated();
        public bool GetSysOption(int dwMachineNumber, string Option, out string Value) => throw NotSimulated();
        public bool GetUserInfoEx(int dwMachineNumber, int dwEnrollNumber, out int VerifyStyle, out byte Reserved) => throw NotSimulated();
        public bool DeleteUserInfoEx(int dwMachineNumber, int dwEnrollNumber) => throw NotSimulated();
        public bool SSR_GetGeneralLogData(int dwMachineNumber, out string dwEnrollNumber, out int dwVerifyMode, out int dwInOutMode, out int dwYear, out int dwMonth, out int dwDay, out int dwHour, out int dwMinute, out int dwSecond, ref int dwWorkCode) => throw NotSimulated();
        public bool SSR_GetUserInfo(int dwMachineNumber, string dwEnrollNumber, out string Name, out string Password, out int Privilege, out bool Enabled) => throw NotSimulated();
        public bool SSR_GetUserTmp(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex, out byte TmpData, out int TmpLength) => throw NotSimulated();
        public bool SSR_GetUserTmpStr(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex, out string TmpData, out int TmpLength) => throw NotSimulated();
        public bool SSR_SetUserTmp(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex, ref byte TmpData) => throw NotSimulated();
        public bool SSR_DelUserTmp(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex) => throw NotSimulated();
        public bool SetWorkCode(int WorkCodeID, int AWorkCode) => throw NotSimulated();
        public bool GetWorkCode(int WorkCodeID, out int AWorkCode) => throw NotSimulated();
        public bool DeleteWorkCode(int WorkCodeID) => throw NotSimulated();
        public bool ClearWorkCode() => throw NotSimulated();
        public bool ReadAttRule(int dwMachineNumber) => throw NotSimulated();
        public bool ReadDPTInfo(int dwMachineNumber) => throw NotSimulated();
        public bool SaveTheDataToFile(int dwMachineNumber, string TheFilePath, int FileFlag) => throw NotSimulated();
        public bool ReadTurnInfo(int dwMachineNumber) => throw NotSimulated();
        public bool SSR_OutPutHTMLRep(int dwMachineNumber, string dwEnrollNumber, string AttFile, string UserFile, string DeptFile, string TimeClassFile, string AttruleFile, int BYear, int BMonth, int BDay, int BHour, int BMinute, int BSecond, int EYear, int EMonth, int EDay, int EHour, int EMinute, int ESecond, string TempPath, string OutFileName, int HTMLFlag, int resv1, string resv2) => throw NotSimulated();
        public bool ReadAOptions(string AOption, out string AValue) => throw NotSimulated();
        public bool ReadRTLog(int dwMachineNumber) => throw NotSimulated();
        public bool GetRTLog(int dwMachineNumber) => throw NotSimulated();
        public bool ClearAdministrators(int dwMachineNumber) => throw NotSimulated();
        public bool DeleteEnrollData(int dwMachineNumber, int dwEnrollNumber, int dwEMachineNumber, int dwBackupNumber) => throw NotSimulated();
        public bool ReadSuperLogData(int dwMachineNumber) => throw NotSimulated();
        public bool ReadAllSLogData(int dwMachineNumber) => throw NotSimulated();
        public bool ReadGeneralLogData(int dwMachineNumber) => throw NotSimulated();
        public bool ReadAllGLogData(int dwMachineNumber) => throw NotSimulated();
        public bool EnableUser(int dwMachineNumber, int dwEnrollNumber, int dwEMachineNumber, int dwBackupNumber, bool bFlag) => throw NotSimulated();
        public bool GetDeviceInfo(int dwMachineNumber, int dwInfo, ref int dwValue) => throw NotSimulated();
        public bool SetDeviceInfo(int dwMachineNumber, int dwInfo, int dwValue) => throw NotSimulated();
        public bool SetDeviceTime(int dwMachineNumber) => throw NotSimulated();
        public void PowerOnAllDevice() => throw NotSimulated();
        public bool PowerOffDevice(int dwMachineNumber) => throw NotSimulated();
        public bool ModifyPrivilege(int dwMachineNumber, int dwEnrollNumber, int dwEMachineNumber, int dwBackupNumber, int dwMachinePrivilege) => throw NotSimulated();
        public bool GetEnrollData(int dwMachineNumber, int dwEnrollNumber, int dwEMachineNumber, int dwBackupNumber, ref int dwMachinePrivilege, ref int dwEnrollData, ref int dwPassWord) => throw NotSimulated();
        public bool SetEnrollData(int dwMachineNumber, int dwEnrollNumber, int dwEMachineNumber, int dwBackupNumber, int dwMachinePrivilege, ref int dwEnrollData, int dwPassWord) => throw NotSimulated();
        public bool GetDeviceTime(int dwMachineNumber, ref int dwYear, ref int dwMonth, ref int dwDay, ref int dwHour, ref int dwMinute, ref int dwSecond) => throw NotSimulated();
        public bool GetGeneralLogData(int dwMachineNumber, ref int dwTMachineNumber, ref int dwEnrollNumber, ref int dwEMachineNumber, ref int dwVerifyMode, ref int dwInOutMode, ref int dwYear, ref int dwMonth, ref int dwDay, ref int dwHour, ref int dwMinute) => throw NotSimulated();
        public bool GetSuperLogData(int dwMachineNumber, ref int dwTMachineNumber, ref int dwSEnrollNumber, ref int Params4, ref int Params1, ref int Params2, ref int dwManipulation, ref int Params3, ref int dwYear, ref int dwMonth, ref int dwDay, ref int dwHour, ref int dwMinute) => throw NotSimulated();
        public bool GetAllSLogData(int dwMachineNumber, ref int dwTMachineNumber, ref int dwSEnrollNumber, ref int Params4, ref int Params1, ref int Params2, ref int dwManipulation, ref int Params3, ref int dwYear, ref int dwMonth, ref int dwDay, ref int dwHour, ref int dwMinute) => throw NotSimulated();
        public bool GetAllGLogData(int dwMachineNumber, ref int dwTMachineNumber, ref int dwEnrollNumber, ref int dwEMachineNumber, ref int dwVerifyMode, ref int dwInOutMode, ref int dwYear, ref int dwMonth, ref int dwDay, ref int dwHour, ref int dwMinute) => throw NotSimulated();
        public void ConvertPassword(int dwSrcPSW, ref int dwDestPSW, int dwLength) => throw NotSimulated();
        public bool GetAllUserID(int dwMachineNumber, ref int dwEnrollNumber, ref int dwEMachineNumber, ref int dwBackupNumber, ref int dwMachinePrivilege, ref int dwEnable) => throw NotSimulated();
        public bool GetSerialNumber(int dwMachineNumber, out string dwSerialNumber) => throw NotSimulated();
        public bool ClearKeeperData(int dwMachineNumber) => throw NotSimulated();
        public int GetBackupNumber(int dwMachineNumber) => throw NotSimulated();
        public bool GetProductCode(int dwMachineNumber, out string lpszProductCode) => throw NotSimulated();
        public bool GetFirmwareVersion(int dwMachineNumber, ref string strVersion) => throw NotSimulated();
        public bool GetHIDEventCardNumAsStr(out string strHIDEventCardNum) => throw NotSimulated();
        public bool GetStrCardNumber(out string ACardNumber) => throw NotSimulated();

        #endregion
    }
}
