using TallaRen.Timex.GuardTourDeviceSDK.Enums;
using TallaRen.Timex.GuardTourDeviceSDK.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TallaRen.Timex.GuardTourDeviceSDK
{
    /// <summary>
    /// Represents an SDK exposing common methods used for managing registration devices.
    /// </summary>
    public abstract class GuardTourDeviceSdk : SdkBase
    {
        /// <summary>
        /// CRLF separates records when they are read and ends each guard ID when guards are
        /// written.
        /// </summary>
        protected const string NewLine = "\r\n";

        /// <summary>
        /// This allows at most 6 decimal digits for a device ID.
        /// </summary>
        private const int MaxId = 999999;

        private const int MinId = 1;

        /// <summary>
        /// Parses a record.
        /// </summary>
        /// <param name="record">The record.</param>
        /// <returns>Parsed record.</returns>
        protected abstract GuardTourDeviceRecord GetRecord(string record);

        /// <summary>
        /// Sets the device to allow reading and deleting records and changing device ID.
        /// </summary>
        private void SetModel()
        {
            // Writing 3 sets bits 0 (record reading) and 1 (ID changing and patrol starting) of the
            // model flags and clears the others. The result is not checked. This runs before every
            // read, erase, clock write and ID write.
            NativeSdk.SetModel((int)SetModelCommand, 3);
        }

        /// <summary>
        /// Gets the distributor ID.
        /// </summary>
        /// <exception cref="DeviceOperationFailedException">The operation with the device failed.</exception>
        /// <returns>Returns the distributor ID.</returns>
        public override string GetDistributor()
        {
            return NativeSdk.GetParamter((int)DistributorCommand);
        }

        /// <summary>
        /// Gets the station ID.
        /// </summary>
        /// <exception cref="DeviceOperationFailedException">The operation with the device failed.</exception>
        /// <returns>Returns the station ID.</returns>
        public override int GetId()
        {
            string termNo = string.Empty;
            // The ID is read up to five times, 10 ms apart, so at most about 50 ms is spent
            // waiting for it.
            for (int i = 0; i < 5; i++)
            {
                termNo = NativeSdk.GetTermno();
                if (termNo != string.Empty)
                    break;

                System.Threading.Thread.Sleep(10); // Wait until ID is set
            }
            // Only the last six characters are used as the ID. A reply shorter than six
            // characters is used whole, and an empty reply after all five attempts is rejected
            // by CheckAndConvertReturnValue.
            return CheckAndConvertReturnValue(termNo.Length < 6 ? termNo : termNo.Substring(termNo.Length - 6));
        }

        /// <summary>
        /// Sets the station ID.
        /// </summary>
        /// <param name="id">The station ID.</param>
        /// <exception cref="DeviceOperationFailedException">The operation with the device failed.</exception>
        public override void SetId(int id)
        {
            // An ID outside 1 to 999999 is rejected before the model flags are changed. The
            // exception carries no message.
            if (id < MinId || id > MaxId)
                throw new ArgumentException();

            // The model flags must be set before the ID is written, because the flags control
            // whether the ID may be changed.
            SetModel();

            if (NativeSdk.SetTermno(Convert.ToString(id)) < 0)
                throw new DeviceOperationFailedException();
        }

        /// <summary>
        /// Gets the records stored in the device's memory.
        /// </summary>
        /// <exception cref="DeviceOperationFailedException">The operation with the device failed.</exception>
        /// <returns>Returns the records stored in the device's memory.</returns>
        public override List<GuardTourDeviceRecord> GetRecords()
        {
            SetModel();

            var records = NativeSdk.GetRecords();
            // The native layer reports a failed read with this literal text, not with a numeric
            // code.
            if (records == "readerror")
                throw new DeviceOperationFailedException();

            if (records.Length != 0)
            {
                // Empty entries are dropped, so the trailing CRLF after the last record does not
                // produce an extra record.
                return records.Split(new []{NewLine}, StringSplitOptions.RemoveEmptyEntries).Select(GetRecord).ToList();
            }
            return new List<GuardTourDeviceRecord>();
        }

        /// <summary>
        /// Deletes the records stored in the device's memory.
        /// </summary>
        /// <exception cref="DeviceOperationFailedException">The operation with the device failed.</exception>
        public override void EraseRecords()
        {
            SetModel();

            if (NativeSdk.ErasureRecords() < 0)
                throw new DeviceOperationFailedException();
        }

        /// <summary>
        /// Sets the device's internal clock to the specified date and time.
        /// </summary>
        /// <param name="time">The date and the time to be set.</param>
        /// <exception cref="DeviceOperationFailedException">The operation with the device failed.</exception>
        public override void SetDateTime(DateTime time)
        {
            SetModel();

            if (NativeSdk.SetDateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second) < 0)
                throw new DeviceOperationFailedException();
        }

        /// <summary>
        /// Checks and converts value returned from native SDK.
        /// </summary>
        /// <param name="str">Value to convert.</param>
        /// <returns>The converted value.</returns>
        protected static int CheckAndConvertReturnValue(string str)
        {
            // An empty reply means the native call failed.
            if (str.Length == 0)
                throw new DeviceOperationFailedException();

            // Non-numeric text throws FormatException rather than DeviceOperationFailedException.
            var result = Convert.ToInt32(str);
            if (result < 0)
                throw new DeviceOperationFailedException();

            return result;
        }

        /// <summary>
        /// Parses time.
        /// </summary>
        /// <param name="time">The time to parse.</param>
        /// <returns>The parsed time.</returns>
        protected static DateTime ParseTime(string time)
        {
            // The time is read from fixed positions: 4 digits of year, then 2 digits each of
            // month, day, hour, minute and second. A string shorter than 14 characters throws, and
            // an impossible date throws from the DateTime constructor.
            return new DateTime(Convert.ToInt32(time.Substring(0, 4)),
                Convert.ToInt32(time.Substring(4, 2)),
                Convert.ToInt32(time.Substring(6, 2)),
                Convert.ToInt32(time.Substring(8, 2)),
                Convert.ToInt32(time.Substring(10, 2)),
                Convert.ToInt32(time.Substring(12, 2)));
        }
    }
}
