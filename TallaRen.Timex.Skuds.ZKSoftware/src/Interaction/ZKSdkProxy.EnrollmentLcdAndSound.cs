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
        /// Ref parameters cannot be captured inside a lambda, so Width and Height are copied into
        /// locals, passed through the strategy, and written back afterwards. If Execute throws,
        /// the write-back never runs and the caller's Width and Height keep their incoming values.
        /// Image is the first byte of the caller's image buffer: the buffer is pinned and the SDK
        /// writes into it through its address.
        /// </summary>
        public unsafe bool CaptureImage(bool FullImage, ref int Width, ref int Height, ref byte Image, string ImageFile)
        {
            var tempWidth = Width;
            var tempHeight = Height;
            fixed (byte* pinned = &Image)
            {
                var buffer = (IntPtr)pinned;
                var result = this.strategy.Execute(() => this.remoteSdk.CaptureImage(FullImage, ref tempWidth, ref tempHeight, ref *(byte*)buffer, ImageFile), "CaptureImage");
                Width = tempWidth;
                Height = tempHeight;
                return result;
            }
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
        /// TmpData1 and TmpData2 are the first bytes of the caller's template buffers, pinned and
        /// given to the SDK through their addresses. If the strategy throws, Size is not updated.
        /// </summary>
        public unsafe bool FPTempConvertNew(ref byte TmpData1, ref byte TmpData2, ref int Size)
        {
            var tempSize = Size;
            fixed (byte* pinned1 = &TmpData1, pinned2 = &TmpData2)
            {
                var buffer1 = (IntPtr)pinned1;
                var buffer2 = (IntPtr)pinned2;
                var result = this.strategy.Execute(() => this.remoteSdk.FPTempConvertNew(ref *(byte*)buffer1, ref *(byte*)buffer2, ref tempSize), "FPTempConvertNew");
                Size = tempSize;
                return result;
            }
        }

        #endregion
    }
}
