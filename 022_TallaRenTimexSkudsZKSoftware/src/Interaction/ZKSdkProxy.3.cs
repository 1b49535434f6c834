namespace TallaRen.Timex.Skuds.ZKSoftware.Interaction
{
    using System;

    internal sealed partial class ZKSdkProxy : IRemoteZKSdk, zkemkeeper.IZKEM, IDisposable
    {
        #region IRemoteZKSdk

        /// <summary>
        /// The second argument to Execute is the operation name the shared strategy receives for
        /// this call. Keep it matching the SDK member when adding wrappers.
        /// </summary>
        public int get_CardNumber(int Index) => this.strategy.Execute(() => this.remoteSdk.get_CardNumber(Index), "get_CardNumber");

        public void set_CardNumber(int Index, int pVal) => this.strategy.Execute(() => this.remoteSdk.set_CardNumber(Index, pVal), "set_CardNumber");

        /// <summary>
        /// Ref parameters cannot be captured inside a lambda, so each by-reference value is copied
        /// into a local, passed through the strategy, and written back afterwards. If Execute
        /// throws, the write-back never runs and the caller's Width, Height and Image keep their
        /// incoming values.
        /// </summary>
        public bool CaptureImage(bool FullImage, ref int Width, ref int Height, ref byte Image, string ImageFile)
        {
            var tempWidth = Width;
            var tempHeight = Height;
            var tempImage = Image;
            var result = this.strategy.Execute(() => this.remoteSdk.CaptureImage(FullImage, ref tempWidth, ref tempHeight, ref tempImage, ImageFile), "CaptureImage");
            Width = tempWidth;
            Height = tempHeight;
            Image = tempImage;
            return result;
        }

        public bool UpdateFirmware(string FirmwareFile) => this.strategy.Execute(() => this.remoteSdk.UpdateFirmware(FirmwareFile), "UpdateFirmware");

        public bool StartEnroll(int UserID, int FingerID) => this.strategy.Execute(() => this.remoteSdk.StartEnroll(UserID, FingerID), "StartEnroll");

        public bool StartVerify(int UserID, int FingerID) => this.strategy.Execute(() => this.remoteSdk.StartVerify(UserID, FingerID), "StartVerify");

        public bool StartIdentify() => this.strategy.Execute(() => this.remoteSdk.StartIdentify(), "StartIdentify");

        public bool CancelOperation() => this.strategy.Execute(() => this.remoteSdk.CancelOperation(), "CancelOperation");

        /// <summary>
        /// The local copy is needed because a ref parameter cannot be used inside the lambda. State
        /// changes only once Execute returns.
        /// </summary>
        public bool QueryState(ref int State)
        {
            var tempState = State;
            var result = this.strategy.Execute(() => this.remoteSdk.QueryState(ref tempState), "QueryState");
            State = tempState;
            return result;
        }

        public bool BackupData(string DataFile) => this.strategy.Execute(() => this.remoteSdk.BackupData(DataFile), "BackupData");

        public bool RestoreData(string DataFile) => this.strategy.Execute(() => this.remoteSdk.RestoreData(DataFile), "RestoreData");

        public bool WriteLCD(int Row, int Col, string Text) => this.strategy.Execute(() => this.remoteSdk.WriteLCD(Row, Col, Text), "WriteLCD");

        public bool ClearLCD() => this.strategy.Execute(() => this.remoteSdk.ClearLCD(), "ClearLCD");

        public bool Beep(int DelayMS) => this.strategy.Execute(() => this.remoteSdk.Beep(DelayMS), "Beep");

        public bool PlayVoice(int Position, int Length) => this.strategy.Execute(() => this.remoteSdk.PlayVoice(Position, Length), "PlayVoice");

        public bool PlayVoiceByIndex(int Index) => this.strategy.Execute(() => this.remoteSdk.PlayVoiceByIndex(Index), "PlayVoiceByIndex");

        public bool EnableClock(int Enabled) => this.strategy.Execute(() => this.remoteSdk.EnableClock(Enabled), "EnableClock");

        /// <summary>
        /// The UserID passed in reaches the SDK unchanged. The value the SDK leaves in it is copied
        /// back only after a normal return, even when the result is false.
        /// </summary>
        public bool GetUserIDByPIN2(int PIN2Param, ref int UserID)
        {
            var tempUserID = UserID;
            var result = this.strategy.Execute(() => this.remoteSdk.GetUserIDByPIN2(PIN2Param, ref tempUserID), "GetUserIDByPIN2");
            UserID = tempUserID;
            return result;
        }

        public bool GetPIN2(int UserID, ref int PIN2Param)
        {
            var tempPIN2 = PIN2Param;
            var result = this.strategy.Execute(() => this.remoteSdk.GetPIN2(UserID, ref tempPIN2), "GetPIN2");
            PIN2Param = tempPIN2;
            return result;
        }

        /// <summary>
        /// All three by-reference values go in and come back together. If the strategy throws, none
        /// of TmpData1, TmpData2 or Size is updated.
        /// </summary>
        public bool FPTempConvertNew(ref byte TmpData1, ref byte TmpData2, ref int Size)
        {
            var tempTmpData1 = TmpData1;
            var tempTmpData2 = TmpData2;
            var tempSize = Size;
            var result = this.strategy.Execute(() => this.remoteSdk.FPTempConvertNew(ref tempTmpData1, ref tempTmpData2, ref tempSize), "FPTempConvertNew");
            TmpData1 = tempTmpData1;
            TmpData2 = tempTmpData2;
            Size = tempSize;
            return result;
        }

        #endregion
    }
}
