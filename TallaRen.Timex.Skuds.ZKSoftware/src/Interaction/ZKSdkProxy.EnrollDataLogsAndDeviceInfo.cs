using TallaRen.Timex.Skuds.ZKSoftware.Interaction.OperationsStrategies;

namespace TallaRen.Timex.Skuds.ZKSoftware.Interaction
{
    /// <summary>
    /// This class acts like a proxy towards the IRemoteZKSdk.<br />
    /// It implements the IRemoteZKSdk and the zkemkeeper interfaces.<br />
    /// The task of this proxy is to translate every method call towards the appropriate OperationsStrategy to be executed there.
    /// </summary>
    internal sealed partial class ZKSdkProxy : IRemoteZKSdk
    {
        #region IRemoteZKSdk

        /// <summary>
        /// This function is used to get Enroll Data
        /// </summary>
        /// <param name="dwMachineNumber">Machine Number</param>
        /// <param name="dwEnrollNumber">Enrolled Number</param>
        /// <param name="dwEMachineNumber">dw-MachineNumber</param>
        /// <param name="dwBackupNumber">Backup Number</param>
        /// <param name="dwMachinePrivilege">Machine Privilege Mode; The data allowed in accordance with the binary data;</param>
        /// <param name="dwEnrollData">Enroll Data</param>
        /// <param name="dwPassWord">PassWord</param>
        /// <returns>Returns Enroll Data</returns>
        [SmartInspectPostSharp.Logging.LogMethod]
        public bool GetEnrollData(int dwMachineNumber, int dwEnrollNumber, int dwEMachineNumber, int dwBackupNumber, ref int dwMachinePrivilege, ref int dwEnrollData, ref int dwPassWord)
        {
            // A lambda cannot capture ref or out parameters, so each ref value is copied into a
            // local first. The lambda then works on these locals, and they are seeded with the
            // caller's values so the SDK sees the same inputs it would get from a direct call.
            int tempdwMachinePrivilege = dwMachinePrivilege;
            int tempdwEnrollData = dwEnrollData;
            int tempdwPassWord = dwPassWord;
            // The second argument is a plain string literal naming the operation for the strategy.
            // Renaming the method will not update it, so keep the two in step by hand.
            var ret = this.strategy.Execute(() => this.remoteSdk.GetEnrollData(dwMachineNumber, dwEnrollNumber, dwEMachineNumber, dwBackupNumber, ref tempdwMachinePrivilege, ref tempdwEnrollData, ref tempdwPassWord), "GetEnrollData");
            // The copy-back runs only after Execute returns. If Execute throws, this line is never
            // reached and the caller's variables keep the values they had on entry.
            dwMachinePrivilege = tempdwMachinePrivilege; dwEnrollData = tempdwEnrollData; dwPassWord = tempdwPassWord;
            return ret;
        }

        /// <summary>
        /// This function is used to set Enroll Data
        /// </summary>
        /// <param name="dwMachineNumber">Machine Number</param>
        /// <param name="dwEnrollNumber">Enrolled Number</param>
        /// <param name="dwEMachineNumber">dw-MachineNumber, range: -1 -- 9</param>
        /// <param name="dwBackupNumber">Backup Number</param>
        /// <param name="dwMachinePrivilege">Machine Privilege Mode; The data allowed in accordance with the binary data;</param>
        /// <param name="dwEnrollData">Enroll Data</param>
        /// <param name="dwPassWord">PassWord</param>
        /// <returns>Returns true if the Method executes successfully; false if the Method fails</returns>
        [SmartInspectPostSharp.Logging.LogMethod]
        public bool SetEnrollData(int dwMachineNumber, int dwEnrollNumber, int dwEMachineNumber, int dwBackupNumber, int dwMachinePrivilege, ref int dwEnrollData, int dwPassWord)
        {
            // Only dwEnrollData is passed by ref, so it is the only value that needs a local copy.
            // The remaining arguments are plain value parameters, which the lambda can capture
            // directly.
            int tempdwEnrollData = dwEnrollData;
            var ret = this.strategy.Execute(() => this.remoteSdk.SetEnrollData(dwMachineNumber, dwEnrollNumber, dwEMachineNumber, dwBackupNumber, dwMachinePrivilege, ref tempdwEnrollData, dwPassWord), "SetEnrollData");
            // Whatever the SDK wrote into the enroll data reaches the caller only through this
            // assignment. Removing it would quietly drop that output.
            dwEnrollData = tempdwEnrollData;
            return ret;
        }

        /// <summary>
        /// This function is used to get Device Time<br />
        /// Gets the time stamp of the controller
        /// </summary>
        /// <param name="dwMachineNumber">Machine Number</param>
        /// <param name="dwYear">year</param>
        /// <param name="dwMonth">month</param>
        /// <param name="dwDay">day</param>
        /// <param name="dwHour">hour</param>
        /// <param name="dwMinute">minute</param>
        /// <param name="dwSecond">second</param>
        /// <returns>Returns Time Info</returns>
        [SmartInspectPostSharp.Logging.LogMethod]
        public bool GetDeviceTime(int dwMachineNumber, ref int dwYear, ref int dwMonth, ref int dwDay, ref int dwHour, ref int dwMinute, ref int dwSecond)
        {
            // Six ref fields need six locals, for the same capture rule. Each local starts with
            // the caller's value, so a field the SDK leaves untouched comes back unchanged.
            int tempdwYear = dwYear;
            int tempdwMonth = dwMonth;
            int tempdwDay = dwDay;
            int tempdwHour = dwHour;
            int tempdwMinute = dwMinute;
            int tempdwSecond = dwSecond;
            var ret = this.strategy.Execute(() => this.remoteSdk.GetDeviceTime(dwMachineNumber, ref tempdwYear, ref tempdwMonth, ref tempdwDay, ref tempdwHour, ref tempdwMinute, ref tempdwSecond), "GetDeviceTime");
            // All six time fields are written back together after the call. Read them only when
            // ret is true, because on failure they may still hold the caller's input or partial
            // data.
            dwYear = tempdwYear; dwMonth = tempdwMonth; dwDay = tempdwDay; dwHour = tempdwHour; dwMinute = tempdwMinute; dwSecond = tempdwSecond;
            return ret;
        }

        /// <summary>
        /// This function is used Read General Log Data from the buffer
        /// </summary>
        /// <param name="dwMachineNumber">Machine number parameters</param>
        /// <param name="dwTMachineNumber">T-MachineNumber</param>
        /// <param name="dwEnrollNumber">Enrolled Number</param>
        /// <param name="dwEMachineNumber">dw-MachineNumber</param>
        /// <param name="dwVerifyMode">The authentication way</param>
        /// <param name="dwInOutMode">Registration Mode</param>
        /// <param name="dwYear">Year</param>
        /// <param name="dwMonth">Month</param>
        /// <param name="dwDay">Day</param>
        /// <param name="dwHour">Hours</param>
        /// <param name="dwMinute">Minutes</param>
        /// <returns>Returns whether a log record was read</returns>
        [SmartInspectPostSharp.Logging.LogMethod]
        public bool GetGeneralLogData(int dwMachineNumber, ref int dwTMachineNumber, ref int dwEnrollNumber, ref int dwEMachineNumber, ref int dwVerifyMode, ref int dwInOutMode, ref int dwYear, ref int dwMonth, ref int dwDay, ref int dwHour, ref int dwMinute)
        {
            // Ten ref outputs are mirrored here for the same reason. When adding or removing an
            // SDK parameter, change the local, the lambda argument and the copy-back together, or
            // that field silently stops reaching the caller.
            int tempdwTMachineNumber = dwTMachineNumber;
            int tempdwEnrollNumber = dwEnrollNumber;
            int tempdwEMachineNumber = dwEMachineNumber;
            int tempdwVerifyMode = dwVerifyMode;
            int tempdwInOutMode = dwInOutMode;
            int tempdwYear = dwYear;
            int tempdwMonth = dwMonth;
            int tempdwDay = dwDay;
            int tempdwHour = dwHour;
            int tempdwMinute = dwMinute;
            // The SDK returns one log record per call, and ret tells whether a record was read.
            // Callers loop on this method until it returns false.
            var ret = this.strategy.Execute(() => this.remoteSdk.GetGeneralLogData(dwMachineNumber, ref tempdwTMachineNumber, ref tempdwEnrollNumber, ref tempdwEMachineNumber, ref tempdwVerifyMode, ref tempdwInOutMode, ref tempdwYear, ref tempdwMonth, ref tempdwDay, ref tempdwHour, ref tempdwMinute), "GetGeneralLogData");
            // The copy-back order does not matter, since every target is distinct, but no field
            // may be left out.
            dwTMachineNumber = tempdwTMachineNumber; dwEnrollNumber = tempdwEnrollNumber; dwEMachineNumber = tempdwEMachineNumber; dwVerifyMode = tempdwVerifyMode; dwInOutMode = tempdwInOutMode; dwYear = tempdwYear; dwMonth = tempdwMonth; dwDay = tempdwDay; dwHour = tempdwHour; dwMinute = tempdwMinute;
            return ret;
        }

        /// <summary>
        /// This function is used Read Super Log Data from buffer<br />
        /// Each successful verification of the Administrator is saved in the buffer. <br />
        /// The storage format is: the first four bytes of the enroll id Number, followed by the serial number of the operation, operating modes, date, time.
        /// </summary>
        /// <param name="dwMachineNumber">Machine number parameters</param>
        /// <param name="dwTMachineNumber">The machine number, range: 0 -- 255</param>
        /// <param name="dwSEnrollNumber">S-EnrollNumber, range: 0 -- 65535</param>
        /// <param name="Params4">This has no meaning, unavailable</param>
        /// <param name="Params1">The first parameter</param>
        /// <param name="Params2">The second parameter</param>
        /// <param name="dwManipulation">Operating Operation</param>
        /// <param name="Params3">Third parameter</param>
        /// <param name="dwYear">Year</param>
        /// <param name="dwMonth">Month</param>
        /// <param name="dwDay">Day</param>
        /// <param name="dwHour">Hours</param>
        /// <param name="dwMinute">Minutes</param>
        /// <returns>Retrieve the machine number, administrative units, serial numbers, parameters, operation of data, date of wordy</returns>
        [SmartInspectPostSharp.Logging.LogMethod]
        public bool GetSuperLogData(int dwMachineNumber, ref int dwTMachineNumber, ref int dwSEnrollNumber, ref int Params4, ref int Params1, ref int Params2, ref int dwManipulation, ref int Params3, ref int dwYear, ref int dwMonth, ref int dwDay, ref int dwHour, ref int dwMinute)
        {
            // This method has twelve ref parameters, and each one is mirrored by a local because
            // lambdas cannot capture ref parameters. Params4 is copied through like the rest even
            // though the SDK gives it no meaning, so the signature stays the same as the SDK's.
            int tempdwTMachineNumber = dwTMachineNumber;
            int tempdwSEnrollNumber = dwSEnrollNumber;
            int tempParams4 = Params4;
            int tempParams1 = Params1;
            int tempParams2 = Params2;
            int tempdwManipulation = dwManipulation;
            int tempParams3 = Params3;
            int tempdwYear = dwYear;
            int tempdwMonth = dwMonth;
            int tempdwDay = dwDay;
            int tempdwHour = dwHour;
            int tempdwMinute = dwMinute;
            // The argument order here must match the SDK signature exactly. All of these are ints,
            // so swapping two of them would still compile but would mix up the fields.
            var ret = this.strategy.Execute(() => this.remoteSdk.GetSuperLogData(dwMachineNumber, ref tempdwTMachineNumber, ref tempdwSEnrollNumber, ref tempParams4, ref tempParams1, ref tempParams2, ref tempdwManipulation, ref tempParams3, ref tempdwYear, ref tempdwMonth, ref tempdwDay, ref tempdwHour, ref tempdwMinute), "GetSuperLogData");
            dwTMachineNumber = tempdwTMachineNumber; dwSEnrollNumber = tempdwSEnrollNumber; Params4 = tempParams4; Params1 = tempParams1; Params2 = tempParams2; dwManipulation = tempdwManipulation; Params3 = tempParams3; dwYear = tempdwYear; dwMonth = tempdwMonth; dwDay = tempdwDay; dwHour = tempdwHour; dwMinute = tempdwMinute;
            return ret;
        }

        /// <summary>
        /// This function is used Read All Super Log Data from the buffer<br />
        /// Each successful verification of the Administrator is saved in the buffer. <br />
        /// The storage format is: the first four bytes of the enroll id Number, followed by the serial number of the operation, operating modes, date, time.<br />
        /// Note: Read All method, is to determine whether the data have been the flag, the first use of this parameter method is reading all the data,<br />
        /// subsequently, the data obtained is the data record of the latest increase, after each call, the flag will be clear.
        /// </summary>
        /// <param name="dwMachineNumber">Machine number parameters</param>
        /// <param name="dwTMachineNumber">The machine number, range: 0 -- 255</param>
        /// <param name="dwSEnrollNumber">S-EnrollNumber, range: 0 -- 65535</param>
        /// <param name="Params4">This has no meaning, unavailable</param>
        /// <param name="Params1">The first parameter</param>
        /// <param name="Params2">The second parameter</param>
        /// <param name="dwManipulation">Operating Operation</param>
        /// <param name="Params3">Third parameter</param>
        /// <param name="dwYear">Year</param>
        /// <param name="dwMonth">Month</param>
        /// <param name="dwDay">Day</param>
        /// <param name="dwHour">Hours</param>
        /// <param name="dwMinute">Minutes</param>
        /// <returns>Retrieve the machine number, administrative units, serial numbers, parameters, operation of data, date of wordy</returns>
        [SmartInspectPostSharp.Logging.LogMethod]
        public bool GetAllSLogData(int dwMachineNumber, ref int dwTMachineNumber, ref int dwSEnrollNumber, ref int Params4, ref int Params1, ref int Params2, ref int dwManipulation, ref int Params3, ref int dwYear, ref int dwMonth, ref int dwDay, ref int dwHour, ref int dwMinute)
        {
            // This is the same mirroring as GetSuperLogData. The SDK keeps a read flag between
            // calls, so calling this method has a side effect on the device even when the values
            // here are thrown away.
            int tempdwTMachineNumber = dwTMachineNumber;
            int tempdwSEnrollNumber = dwSEnrollNumber;
            int tempParams4 = Params4;
            int tempParams1 = Params1;
            int tempParams2 = Params2;
            int tempdwManipulation = dwManipulation;
            int tempParams3 = Params3;
            int tempdwYear = dwYear;
            int tempdwMonth = dwMonth;
            int tempdwDay = dwDay;
            int tempdwHour = dwHour;
            int tempdwMinute = dwMinute;
            // The shape matches GetSuperLogData, but this calls GetAllSLogData. Check the SDK
            // method name whenever one body is copied from the other.
            var ret = this.strategy.Execute(() => this.remoteSdk.GetAllSLogData(dwMachineNumber, ref tempdwTMachineNumber, ref tempdwSEnrollNumber, ref tempParams4, ref tempParams1, ref tempParams2, ref tempdwManipulation, ref tempParams3, ref tempdwYear, ref tempdwMonth, ref tempdwDay, ref tempdwHour, ref tempdwMinute), "GetAllSLogData");
            dwTMachineNumber = tempdwTMachineNumber; dwSEnrollNumber = tempdwSEnrollNumber; Params4 = tempParams4; Params1 = tempParams1; Params2 = tempParams2; dwManipulation = tempdwManipulation; Params3 = tempParams3; dwYear = tempdwYear; dwMonth = tempdwMonth; dwDay = tempdwDay; dwHour = tempdwHour; dwMinute = tempdwMinute;
            return ret;
        }

        /// <summary>
        /// This function is used Read All General Log Data from the buffer<br />
        /// Each successful verification of the Administrator is saved in the buffer. <br />
        /// The storage format is: the first four bytes of the enroll id Number, followed by the serial number of the operation, operating modes, date, time.<br />
        /// Note: Read All method, is to determine whether the data have been the flag, the first use of this parameter method is reading all the data,<br />
        /// subsequently, the data obtained is the data record of the latest increase, after each call, the flag will be clear.
        /// </summary>
        /// <param name="dwMachineNumber">Machine number parameters</param>
        /// <param name="dwTMachineNumber">T-MachineNumber</param>
        /// <param name="dwEnrollNumber">Enrolled Number</param>
        /// <param name="dwEMachineNumber">dw-MachineNumber</param>
        /// <param name="dwVerifyMode">The authentication way.<br />
        /// Authentication way - Tag: 1 - fingerprint, 2 - card, 3 - password, 12 - close the authentication of the card, 13 - the open authentication of the card.</param>
        /// <param name="dwInOutMode">Registration Mode</param>
        /// <param name="dwYear">Year</param>
        /// <param name="dwMonth">Month</param>
        /// <param name="dwDay">Day</param>
        /// <param name="dwHour">Hours</param>
        /// <param name="dwMinute">Minutes</param>
        /// <returns>Returns log data, management dw - machine number, number, machine number, authentication mode, log in mode, date, hour, minute.</returns>
        [SmartInspectPostSharp.Logging.LogMethod]
        public bool GetAllGLogData(int dwMachineNumber, ref int dwTMachineNumber, ref int dwEnrollNumber, ref int dwEMachineNumber, ref int dwVerifyMode, ref int dwInOutMode, ref int dwYear, ref int dwMonth, ref int dwDay, ref int dwHour, ref int dwMinute)
        {
            // The same ten fields are mirrored here as in GetGeneralLogData. Only the SDK method
            // and the strategy label differ.
            int tempdwTMachineNumber = dwTMachineNumber;
            int tempdwEnrollNumber = dwEnrollNumber;
            int tempdwEMachineNumber = dwEMachineNumber;
            int tempdwVerifyMode = dwVerifyMode;
            int tempdwInOutMode = dwInOutMode;
            int tempdwYear = dwYear;
            int tempdwMonth = dwMonth;
            int tempdwDay = dwDay;
            int tempdwHour = dwHour;
            int tempdwMinute = dwMinute;
            // As the summary notes, the first call reads all records and later calls return only
            // new ones. Retrying the call through the strategy could therefore consume records.
            var ret = this.strategy.Execute(() => this.remoteSdk.GetAllGLogData(dwMachineNumber, ref tempdwTMachineNumber, ref tempdwEnrollNumber, ref tempdwEMachineNumber, ref tempdwVerifyMode, ref tempdwInOutMode, ref tempdwYear, ref tempdwMonth, ref tempdwDay, ref tempdwHour, ref tempdwMinute), "GetAllGLogData");
            // Callers see the record only through these assignments, made after Execute returns.
            dwTMachineNumber = tempdwTMachineNumber; dwEnrollNumber = tempdwEnrollNumber; dwEMachineNumber = tempdwEMachineNumber; dwVerifyMode = tempdwVerifyMode; dwInOutMode = tempdwInOutMode; dwYear = tempdwYear; dwMonth = tempdwMonth; dwDay = tempdwDay; dwHour = tempdwHour; dwMinute = tempdwMinute;
            return ret;
        }

        /// <summary>
        /// This function is used to convert the password
        /// </summary>
        /// <param name="dwSrcPSW">Source Password, range: 1 -- 999999</param>
        /// <param name="dwDestPSW">Target Password</param>
        /// <param name="dwLength">Parameters: the length of the source</param>
        [SmartInspectPostSharp.Logging.LogMethod]
        public void ConvertPassword(int dwSrcPSW, ref int dwDestPSW, int dwLength)
        {
            // The destination password is a ref parameter, so it needs a local copy like the
            // others. There is no return value, so the only output is the write-back below.
            int tempdwDestPSW = dwDestPSW;
            // The strategy is called for its side effect only. No success flag reaches the caller
            // from this method.
            this.strategy.Execute(() => this.remoteSdk.ConvertPassword(dwSrcPSW, ref tempdwDestPSW, dwLength), "ConvertPassword");
            // If Execute throws, dwDestPSW keeps the value the caller passed in.
            dwDestPSW = tempdwDestPSW;
        }

        /// <summary>
        /// This function is used Read All User ID from the flash of the machine to memory<br />
        /// Users can read all user information from flash to memory.
        /// </summary>
        /// <param name="dwMachineNumber">Machine Number</param>
        /// <returns>Read succesfully</returns>
        [SmartInspectPostSharp.Logging.LogMethod]
        public bool ReadAllUserID(int dwMachineNumber)
        {
            // No ref parameters are involved, so the lambda captures dwMachineNumber directly and
            // no copies are needed. This call is meant to load users into memory before
            // GetAllUserID is called.
            return this.strategy.Execute(() => this.remoteSdk.ReadAllUserID(dwMachineNumber), "ReadAllUserID");
        }

        /// <summary>
        /// This function is used Get All User ID<br />
        /// Users can read all user information from memory.
        /// </summary>
        /// <param name="dwMachineNumber">Machine Number</param>
        /// <param name="dwEnrollNumber">Enrolled Number</param>
        /// <param name="dwEMachineNumber">dw-MachineNumber</param>
        /// <param name="dwBackupNumber">Backup Number parameters</param>
        /// <param name="dwMachinePrivilege">Machine Privilege mode</param>
        /// <param name="dwEnable">Enable has been the tag, in order to determine whether the fingerprint can be enabled</param>
        /// <returns>Returns enrolled number, machine number, backup number, machine permissions, enable tag information of all users in memory</returns>
        [SmartInspectPostSharp.Logging.LogMethod]
        public bool GetAllUserID(int dwMachineNumber, ref int dwEnrollNumber, ref int dwEMachineNumber, ref int dwBackupNumber, ref int dwMachinePrivilege, ref int dwEnable)
        {
            // Five ref outputs are mirrored into locals. GetAllUserID returns one user per call,
            // and ret turns false when no user is left.
            int tempdwEnrollNumber = dwEnrollNumber;
            int tempdwEMachineNumber = dwEMachineNumber;
            int tempdwBackupNumber = dwBackupNumber;
            int tempdwMachinePrivilege = dwMachinePrivilege;
            int tempdwEnable = dwEnable;
            // Call ReadAllUserID before this method, because GetAllUserID reads from the machine's
            // memory and not from flash.
            var ret = this.strategy.Execute(() => this.remoteSdk.GetAllUserID(dwMachineNumber, ref tempdwEnrollNumber, ref tempdwEMachineNumber, ref tempdwBackupNumber, ref tempdwMachinePrivilege, ref tempdwEnable), "GetAllUserID");
            dwEnrollNumber = tempdwEnrollNumber; dwEMachineNumber = tempdwEMachineNumber; dwBackupNumber = tempdwBackupNumber; dwMachinePrivilege = tempdwMachinePrivilege; dwEnable = tempdwEnable;
            return ret;
        }

        /// <summary>
        /// This function is used to get the serial number
        /// </summary>
        /// <param name="dwMachineNumber">Machine Number</param>
        /// <param name="dwSerialNumber">Serial Number</param>
        /// <returns>Returns the equipments serial number</returns>
        [SmartInspectPostSharp.Logging.LogMethod]
        public bool GetSerialNumber(int dwMachineNumber, out string dwSerialNumber)
        {
            // The out string must start with a value. The compiler cannot tell that the lambda
            // ran, and the local is read after Execute returns. If the delegate is never invoked,
            // the caller receives null.
            string tempdwSerialNumber = null;
            // An out argument inside a lambda has to be a captured local, because the method's own
            // out parameter cannot be captured.
            var ret = this.strategy.Execute(() => this.remoteSdk.GetSerialNumber(dwMachineNumber, out tempdwSerialNumber), "GetSerialNumber");
            // This assignment also satisfies the rule that an out parameter must be assigned
            // before the method returns. Without it the method would not compile.
            dwSerialNumber = tempdwSerialNumber;
            return ret;
        }

        /// <summary>
        /// This function is used to clear the administrator and manager
        /// </summary>
        /// <param name="dwMachineNumber">Machine Number</param>
        /// <returns>Returns whether the data was cleared</returns>
        [SmartInspectPostSharp.Logging.LogMethod]
        public bool ClearKeeperData(int dwMachineNumber)
        {
            // No ref parameters are involved here, so the call is forwarded with only the strategy
            // wrapped around it.
            return this.strategy.Execute(() => this.remoteSdk.ClearKeeperData(dwMachineNumber), "ClearKeeperData");
        }

        /// <summary>
        /// This function is used to get the type of backup up number
        /// </summary>
        /// <param name="dwMachineNumber">Equipment number</param>
        /// <returns>Machine does not support conditions, not more than 1000 cases to support the situation, for the 12, for more than 1000, more than 2002 to return 10, more than 2002 to return 9</returns>
        [SmartInspectPostSharp.Logging.LogMethod]
        public int GetBackupNumber(int dwMachineNumber)
        {
            // The strategy's result type follows the delegate's, so this returns an int and not a
            // bool.
            return this.strategy.Execute(() => this.remoteSdk.GetBackupNumber(dwMachineNumber), "GetBackupNumber");
        }

        /// <summary>
        /// This function is used Get Product Code
        /// </summary>
        /// <param name="dwMachineNumber">Machine Number</param>
        /// <param name="lpszProductCode">Product Code</param>
        /// <returns>Returns the product of the equipment</returns>
        [SmartInspectPostSharp.Logging.LogMethod]
        public bool GetProductCode(int dwMachineNumber, out string lpszProductCode)
        {
            // The local is initialized to null for the same definite-assignment reason as in
            // GetSerialNumber. If the SDK call does not run, the caller gets null.
            string templpszProductCode = null;
            var ret = this.strategy.Execute(() => this.remoteSdk.GetProductCode(dwMachineNumber, out templpszProductCode), "GetProductCode");
            lpszProductCode = templpszProductCode;
            return ret;
        }

        /// <summary>
        /// This function is used to get the version number of the equipment<br />
        /// This function can only read the firmware version number of the master.
        /// </summary>
        /// <param name="dwMachineNumber">Machine Number</param>
        /// <param name="strVersion">Version number</param>
        /// <returns>Returns the current version number of the equipment used</returns>
        [SmartInspectPostSharp.Logging.LogMethod]
        public bool GetFirmwareVersion(int dwMachineNumber, ref string strVersion)
        {
            // strVersion is ref, not out, so the local starts from the caller's string. The SDK
            // receives that as its input value.
            string tempstrVersion = strVersion;
            // The SDK may replace the string. The caller sees the new value only after Execute
            // returns normally.
            var ret = this.strategy.Execute(() => this.remoteSdk.GetFirmwareVersion(dwMachineNumber, ref tempstrVersion), "GetFirmwareVersion");
            strVersion = tempstrVersion;
            return ret;
        }
        #endregion
    }
}
