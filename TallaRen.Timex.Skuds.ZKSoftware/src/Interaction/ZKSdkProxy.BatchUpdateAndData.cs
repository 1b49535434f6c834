/*
 * Forwards each call of this partial proxy, including vendor and sensor queries, custom data,
 * batch updates, card writes, user info and attendance-log reads, to the remoteSdk field by
 * wrapping it in a delegate and handing that delegate, together with the method's own name, to the
 * strategy field's Execute. The strategy's boolean result is returned unchanged. C# lambdas cannot
 * capture ref or out parameters, so every such argument is copied into a local, the local is
 * captured, and its value is copied back after Execute returns. Byte buffers are pinned and passed
 * through their addresses instead.
 */
using System;
using TallaRen.Timex.Aspects.Attributes;
using TallaRen.Timex.Aspects.Logging;
using zkemkeeper;

namespace TallaRen.Timex.Skuds.ZKSoftware.Interaction
{
    /// <summary>
    /// This proxy class links the calls and execues a selected strategy for 
    /// handling the given method call
    /// </summary>
    internal sealed partial class ZKSdkProxy : IRemoteZKSdk, IZKEM, IDisposable
    {
        [Log]
        public bool GetVendor(ref string strVendor)
        {
            // The incoming value is copied in because the parameter is ref, so the SDK may read it
            // as well as overwrite it.
            var tempstrVendor = strVendor;
            var result = strategy.Execute(() => remoteSdk.GetVendor(ref tempstrVendor), "GetVendor");
            // This write-back runs only after Execute returns. If Execute throws, the caller's
            // string keeps its original value.
            strVendor = tempstrVendor;
            return result;
        }

        [Log]
        public bool GetSensorSN(int dwMachineNumber, ref string SensorSN)
        {
            var tempSensorSN = SensorSN;
            var result = strategy.Execute(() => remoteSdk.GetSensorSN(dwMachineNumber, ref tempSensorSN), "GetSensorSN");
            SensorSN = tempSensorSN;
            return result;
        }
        [Log]
        public bool ReadCustData(int dwMachineNumber, ref string CustData)
        {
            var tempCustData = CustData;
            // The same copy-in and copy-back pattern applies here, so a failed or skipped call
            // leaves CustData as the caller passed it.
            var result = strategy.Execute(() => remoteSdk.ReadCustData(dwMachineNumber, ref tempCustData), "ReadCustData");
            CustData = tempCustData;
            return result;
        }

        [Log]
        public bool WriteCustData(int dwMachineNumber, string CustData)
        {
            // Parameters passed by value can be captured directly, so no temporaries are needed
            // here.
            return strategy.Execute(() => remoteSdk.WriteCustData(dwMachineNumber, CustData), "WriteCustData");
        }

        [Log]
        public bool BeginBatchUpdate(int dwMachineNumber, int UpdateFlag)
        {
            // The proxy keeps no state of its own between BeginBatchUpdate and BatchUpdate. Each
            // call is forwarded independently, and any pairing between them is left to the caller
            // and the device.
            return strategy.Execute(() => remoteSdk.BeginBatchUpdate(dwMachineNumber,UpdateFlag), "BeginBatchUpdate");
        }

        [Log]
        public bool BatchUpdate(int dwMachineNumber)
        {
            return strategy.Execute(() => remoteSdk.BatchUpdate(dwMachineNumber), "BatchUpdate");
        }

        [Log]
        public bool ClearData(int dwMachineNumber, int DataFlag)
        {
            return strategy.Execute(() => remoteSdk.ClearData(dwMachineNumber, DataFlag), "ClearData");
        }

        [Log]
        public bool GetDataFile(int dwMachineNumber, int DataFlag, string FileName)
        {
            return strategy.Execute(() => remoteSdk.GetDataFile(dwMachineNumber, DataFlag, FileName), "GetDataFile");
        }

        [Log]
        public unsafe bool WriteCard(int dwMachineNumber, int dwEnrollNumber, int dwFingerIndex1, ref byte TmpData1,
            int dwFingerIndex2, ref byte TmpData2, int dwFingerIndex3, ref byte TmpData3, int dwFingerIndex4,
            ref byte TmpData4)
        {
            // The four templates are the caller's buffers, given by their first bytes: they are
            // pinned and the SDK reads them through their addresses.
            fixed (byte* pinned1 = &TmpData1, pinned2 = &TmpData2, pinned3 = &TmpData3, pinned4 = &TmpData4)
            {
                // A fixed pointer cannot be used inside a lambda, so each address is stored as an
                // IntPtr local, which can be captured. It is cast back to a byte pointer inside
                // the delegate.
                var buffer1 = (IntPtr)pinned1;
                var buffer2 = (IntPtr)pinned2;
                var buffer3 = (IntPtr)pinned3;
                var buffer4 = (IntPtr)pinned4;
                // The buffers stay pinned only while the fixed block runs. The address is
                // therefore valid only if the strategy runs the delegate before Execute returns.
                return strategy.Execute(() => remoteSdk.WriteCard(dwMachineNumber, dwEnrollNumber, dwFingerIndex1, ref *(byte*)buffer1,
                    dwFingerIndex2, ref *(byte*)buffer2, dwFingerIndex3, ref *(byte*)buffer3, dwFingerIndex4, ref *(byte*)buffer4), "WriteCard");
            }
        }

        [Log]
        public bool GetGeneralExtLogData(
            int dwMachineNumber,
            ref int dwEnrollNumber,
            ref int dwVerifyMode,
            ref int dwInOutMode,
            ref int dwYear,
            ref int dwMonth,
            ref int dwDay,
            ref int dwHour,
            ref int dwMinute,
            ref int dwSecond,
            ref int dwWorkCode,
            ref int dwReserved)
        {
            // All eleven ref values are copied in so the SDK sees what the caller passed, for
            // example a zero-initialised record.
            var tempdwEnrollNumber = dwEnrollNumber;
            var tempdwVerifyMode = dwVerifyMode;
            var tempdwInOutMode = dwInOutMode;
            var tempdwYear = dwYear;
            var tempdwMonth = dwMonth;
            var tempdwDay = dwDay;
            var tempdwHour = dwHour;
            var tempdwMinute = dwMinute;
            var tempdwSecond = dwSecond;
            var tempdwWorkCode = dwWorkCode;
            var tempdwReserved = dwReserved;
            var result = strategy.Execute(() => remoteSdk.GetGeneralExtLogData(
                dwMachineNumber,
                ref tempdwEnrollNumber,
                ref tempdwVerifyMode,
                ref tempdwInOutMode,
                ref tempdwYear,
                ref tempdwMonth,
                ref tempdwDay,
                ref tempdwHour,
                ref tempdwMinute,
                ref tempdwSecond,
                ref tempdwWorkCode,
                ref tempdwReserved), "GetGeneralExtLogData");
            // Every field is copied back whether result is true or false. If the delegate never
            // ran, the caller gets back exactly what it passed in.
            dwEnrollNumber = tempdwEnrollNumber;
            dwVerifyMode = tempdwVerifyMode;
            dwInOutMode = tempdwInOutMode;
            dwYear = tempdwYear;
            dwMonth = tempdwMonth;
            dwDay = tempdwDay;
            dwHour = tempdwHour;
            dwMinute = tempdwMinute;
            dwSecond = tempdwSecond;
            dwWorkCode = tempdwWorkCode;
            dwReserved = tempdwReserved;
            return result;
        }

        [Log]
        public bool EmptyCard(int dwMachineNumber)
        {
            return strategy.Execute(() => remoteSdk.EmptyCard(dwMachineNumber), "EmptyCard");
        }

        [Log]
        public bool GetDeviceStrInfo(int dwMachineNumber, int dwInfo, out string Value)
        {
            // The local must be definitely assigned before it is read after Execute, because an
            // assignment inside the lambda does not count. If the delegate never runs, Value comes
            // out null.
            var tempValue = default(string);
            var result = strategy.Execute(() => remoteSdk.GetDeviceStrInfo(dwMachineNumber, dwInfo, out tempValue), "GetDeviceStrInfo");
            Value = tempValue;
            return result;
        }

        [Log]
        public bool GetSysOption(int dwMachineNumber, string Option, out string Value)
        {
            // The same reasoning applies here: if the strategy skips the delegate, the caller
            // receives a null Value alongside the result.
            var tempValue = default(string);
            var result = strategy.Execute(() => remoteSdk.GetSysOption(dwMachineNumber, Option, out tempValue), "GetSysOption");
            Value = tempValue;
            return result;
        }

        [Log]
        public unsafe bool SetUserInfoEx(int dwMachineNumber, int dwEnrollNumber, int VerifyStyle, ref byte Reserved)
        {
            fixed (byte* pinned = &Reserved)
            {
                // The pinned address goes through an IntPtr local for the same capture reason as
                // in WriteCard. Reserved is passed by reference, so the SDK reads from the
                // caller's own buffer.
                var buffer = (IntPtr)pinned;
                return strategy.Execute(() => remoteSdk.SetUserInfoEx(dwMachineNumber, dwEnrollNumber, VerifyStyle, ref *(byte*)buffer), "SetUserInfoEx");
            }
        }
        
        [Log]
        public unsafe bool GetUserInfoEx(int dwMachineNumber, int dwEnrollNumber, out int VerifyStyle, out byte Reserved)
        {
            // Zero is what the caller receives in VerifyStyle if the strategy returns without ever
            // running the delegate. Reserved is the first byte of the caller's buffer, pinned and
            // filled by the SDK through its address.
            var tempVerifyStyle = 0;
            fixed (byte* pinned = &Reserved)
            {
                var buffer = (IntPtr)pinned;
                var result = strategy.Execute(() => remoteSdk.GetUserInfoEx(dwMachineNumber, dwEnrollNumber, out tempVerifyStyle, out *(byte*)buffer), "GetUserInfoEx");
                // This is copied inside the fixed block before returning, which keeps the out
                // parameter assigned on every normal exit path.
                VerifyStyle = tempVerifyStyle;
                return result;
            }
        }

        [Log]
        public bool DeleteUserInfoEx(int dwMachineNumber, int dwEnrollNumber)
        {
            return strategy.Execute(() => remoteSdk.DeleteUserInfoEx(dwMachineNumber, dwEnrollNumber), "DeleteUserInfoEx");
        }

        [Log]
        public bool SSR_GetGeneralLogData(int dwMachineNumber, out string dwEnrollNumber, out int dwVerifyMode, out int dwInOutMode,
            out int dwYear, out int dwMonth, out int dwDay, out int dwHour, out int dwMinute, out int dwSecond,
            ref int dwWorkCode)
        {
            // The out values start at null and zero so they are definitely assigned after Execute.
            // Those are the values the caller receives if the delegate does not run.
            var tempdwEnrollNumber = default(string);
            var tempdwVerifyMode = 0;
            var tempdwInOutMode = 0;
            var tempdwYear = 0;
            var tempdwMonth = 0;
            var tempdwDay = 0;
            var tempdwHour = 0;
            var tempdwMinute = 0;
            var tempdwSecond = 0;
            // Unlike the other outputs, dwWorkCode is ref, so its incoming value is carried into
            // the SDK call rather than reset to zero.
            var tempdwWorkCode = dwWorkCode;
            var result = strategy.Execute(() =>
                remoteSdk.SSR_GetGeneralLogData(dwMachineNumber, out tempdwEnrollNumber, out tempdwVerifyMode, out tempdwInOutMode,
                out tempdwYear, out tempdwMonth, out tempdwDay, out tempdwHour, out tempdwMinute, out tempdwSecond,
                ref tempdwWorkCode), "SSR_GetGeneralLogData");
            // Every output is copied back regardless of result, so callers should check the return
            // value before trusting these fields.
            dwEnrollNumber = tempdwEnrollNumber;
            dwVerifyMode = tempdwVerifyMode;
            dwInOutMode = tempdwInOutMode;
            dwYear = tempdwYear;
            dwMonth = tempdwMonth;
            dwDay = tempdwDay;
            dwHour = tempdwHour;
            dwMinute = tempdwMinute;
            dwSecond = tempdwSecond;
            dwWorkCode = tempdwWorkCode;
            
            return result;
        }
    }
}
