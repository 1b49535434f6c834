/*
 * Exposes the functions of the native library named below through IPullSdk. The constructor binds
 * each function by name to a private delegate field, and every interface method forwards its
 * arguments to one of those delegates. The delegates are the class's only state; they are set once
 * and never reassigned. Methods returning BufferQueryResult allocate a new byte array of the
 * requested size, pass it to the native call, and return it with the native int result, which they
 * do not examine.
 */
namespace TallaRen.Timex.PullZKPlugin.Sdk
{
    using TallaRen.Timex.Common.Others;

    /// <summary>
    /// ZK SDK
    /// </summary>
    public sealed class PullSdk : IPullSdk
    {
        /// <summary>
        /// Every delegate is bound against this one library name, so changing it redirects all
        /// native calls at once.
        /// </summary>
        private const string Library = "plcommpro.dll";

        /// <summary>
        /// SdkPool builds this type through Instance&lt;IPullSdk&gt;.Create with an X86 template,
        /// so this constructor runs wherever that instance is hosted.
        /// </summary>
        public PullSdk()
        {
            this.pullLastError = DynamicInvoker.CreateDynamicDllInvoke<PullLastErrorDel>("PullLastError", Library);
            this.getRtLog = DynamicInvoker.CreateDynamicDllInvoke<GetRTLogDel>("GetRTLog", Library);
            this.controlDevice = DynamicInvoker.CreateDynamicDllInvoke<ControlDeviceDel>("ControlDevice", Library);
            this.searchDevice = DynamicInvoker.CreateDynamicDllInvoke<SearchDeviceDel>("SearchDevice", Library);
            this.modifyIPAddress = DynamicInvoker.CreateDynamicDllInvoke<ModifyIPAddressDel>("ModifyIPAddress", Library);
            this.connect = DynamicInvoker.CreateDynamicDllInvoke<ConnectDel>("Connect", Library);
            this.disconnect = DynamicInvoker.CreateDynamicDllInvoke<DisconnectDel>("Disconnect", Library);
            this.setDeviceData = DynamicInvoker.CreateDynamicDllInvoke<SetDeviceDataDel>("SetDeviceData", Library);
            this.getDeviceData = DynamicInvoker.CreateDynamicDllInvoke<GetDeviceDataDel>("GetDeviceData", Library);
            this.getDeviceDataCount = DynamicInvoker.CreateDynamicDllInvoke<GetDeviceDataCountDel>("GetDeviceDataCount", Library);
            this.deleteDeviceData = DynamicInvoker.CreateDynamicDllInvoke<DeleteDeviceDataDel>("DeleteDeviceData", Library);
            this.getDeviceParam = DynamicInvoker.CreateDynamicDllInvoke<GetDeviceParamDel>("GetDeviceParam", Library);
            this.setDeviceParam = DynamicInvoker.CreateDynamicDllInvoke<SetDeviceParamDel>("SetDeviceParam", Library);
            this.setDeviceFileData = DynamicInvoker.CreateDynamicDllInvoke<SetDeviceFileDataDel>("SetDeviceFileData", Library);
        }

        #region interface implementation

        /// <inheritdoc/>
        public int Connect(string protocol)
        {
            // The native return value passes through unchanged. SdkCommon.CheckRet treats any
            // negative value as an error, and the other methods here take an int handle as their
            // first argument.
            return this.connect.Invoke(protocol);
        }

        /// <inheritdoc/>
        public int ControlDevice(int handle, int operationID, int param1, int param2, int param3, int param4, string options)
        {
            return this.controlDevice.Invoke(handle, operationID, param1, param2, param3, param4, options);
        }

        /// <inheritdoc/>
        public int DeleteDeviceData(int handle, string tableName, string data, string options)
        {
            return this.deleteDeviceData.Invoke(handle, tableName, data, options);
        }

        /// <inheritdoc/>
        public void Disconnect(int handle)
        {
            // The native function returns nothing, so this call cannot report whether the handle
            // was closed.
            this.disconnect.Invoke(handle);
        }

        /// <inheritdoc/>
        public BufferQueryResult GetDeviceData(int handle, int bufferSize, string tableName, string fieldNames, string filter, string options)
        {
            // A fresh array is allocated on every call; a negative bufferSize makes the allocation
            // throw OverflowException before the native function runs.
            var buffer = new byte[bufferSize];
            var result = this.getDeviceData.Invoke(handle, buffer, bufferSize, tableName, fieldNames, filter, options);
            // The result is not checked here, so a negative error code still comes back with the
            // buffer, and callers must test QueryResult themselves.
            return new BufferQueryResult { Buffer = buffer, QueryResult = result };
        }

        /// <inheritdoc/>
        public int GetDeviceDataCount(int handle, string tableName, string filter, string options)
        {
            return this.getDeviceDataCount.Invoke(handle, tableName, filter, options);
        }

        /// <inheritdoc/>
        public BufferQueryResult GetDeviceParam(int handle, int bufferSize, string items)
        {
            // This follows the same pattern as GetDeviceData: allocate, pass the buffer with its
            // size, and return both without checking.
            var buffer = new byte[bufferSize];
            var result = this.getDeviceParam.Invoke(handle, buffer, bufferSize, items);
            return new BufferQueryResult { Buffer = buffer, QueryResult = result };
        }

        /// <inheritdoc/>
        public BufferQueryResult GetRtLog(int handle, int bufferSize)
        {
            var buffer = new byte[bufferSize];
            var result = this.getRtLog.Invoke(handle, buffer, bufferSize);
            return new BufferQueryResult { Buffer = buffer, QueryResult = result };
        }

        /// <inheritdoc/>
        public int ModifyIPAddress(string commType, string address, string buffer)
        {
            return this.modifyIPAddress.Invoke(commType, address, buffer);
        }

        /// <inheritdoc/>
        public int PullLastError()
        {
            return this.pullLastError.Invoke();
        }

        /// <inheritdoc/>
        public BufferQueryResult SearchDevice(string type, string address, int bufferSize)
        {
            // For example, a bufferSize of 65536 gives a 65536-byte array. The native search takes
            // no size argument, so the array's length is the only limit on it.
            var buffer = new byte[bufferSize];
            int result = this.searchDevice.Invoke(type, address, buffer);
            return new BufferQueryResult { Buffer = buffer, QueryResult = result };
        }

        /// <inheritdoc/>
        public int SetDeviceData(int handle, string tableName, string data, string options)
        {
            return this.setDeviceData.Invoke(handle, tableName, data, options);
        }

        /// <inheritdoc/>
        public int SetDeviceFileData(int handle, string fileName, byte[] buffer, string options)
        {
            // The whole array is sent, with buffer.Length as its size; a null buffer throws
            // NullReferenceException before the native call.
            return this.setDeviceFileData.Invoke(handle, fileName, buffer, buffer.Length, options);
        }

        /// <inheritdoc/>
        public int SetDeviceParam(int handle, string itemValues)
        {
            return this.setDeviceParam.Invoke(handle, itemValues);
        }

        /// <inheritdoc/>
        public int GetRtLog(int handle, byte[] buffer, int bufferSize)
        {
            // This overload writes into a caller-owned buffer, so one array can be reused across
            // calls. bufferSize is passed as given and is not compared with buffer.Length.
            return this.getRtLog.Invoke(handle, buffer, bufferSize);
        }

        /// <inheritdoc/>
        public int SearchDevice(string type, string address, byte[] buffer)
        {
            // This variant also writes into a caller-owned buffer; as with the other SearchDevice,
            // no size reaches the native function.
            return this.searchDevice.Invoke(type, address, buffer);
        }

        #endregion

        #region pinvoke delegates

        /// <summary>
        /// Each delegate's parameter order and types must match the native export it is bound to,
        /// because every call is forwarded argument for argument.
        /// </summary>
        private delegate int ConnectDel(string protocol);

        private delegate int ControlDeviceDel(int handle, int operationID, int param1, int param2, int param3, int param4, string options);

        private delegate int DeleteDeviceDataDel(int handle, string tableName, string data, string options);

        private delegate void DisconnectDel(int handle);

        private delegate int GetDeviceDataCountDel(int handle, string tableName, string filter, string options);

        /// <summary>
        /// In every delegate that takes a buffer, the size, where present, comes directly after the
        /// buffer.
        /// </summary>
        private delegate int GetDeviceDataDel(int handle, byte[] buffer, int bufferSize, string tableName, string fieldNames, string filter, string options);

        private delegate int GetDeviceParamDel(int handle, byte[] buffer, int bufferSize, string items);

        private delegate int GetRTLogDel(int handle, byte[] buffer, int bufferSize);

        private delegate int ModifyIPAddressDel(string commType, string address, string buffer);

        private delegate int PullLastErrorDel();

        /// <summary>
        /// This is the only delegate that takes a buffer without a size.
        /// </summary>
        private delegate int SearchDeviceDel(string type, string address, byte[] buffer);

        private delegate int SetDeviceDataDel(int handle, string tableName, string data, string options);

        private delegate int SetDeviceFileDataDel(int handle, string fileName, byte[] buffer, int bufferSize, string options);

        private delegate int SetDeviceParamDel(int handle, string itemValues);

        #endregion

        #region private fileds

        /// <summary>
        /// These fields are readonly and assigned only in the constructor.
        /// </summary>
        private readonly ConnectDel connect;
        private readonly ControlDeviceDel controlDevice;
        private readonly DeleteDeviceDataDel deleteDeviceData;
        private readonly DisconnectDel disconnect;
        private readonly GetDeviceDataDel getDeviceData;
        private readonly GetDeviceDataCountDel getDeviceDataCount;
        private readonly GetDeviceParamDel getDeviceParam;
        private readonly GetRTLogDel getRtLog;
        private readonly ModifyIPAddressDel modifyIPAddress;
        private readonly PullLastErrorDel pullLastError;
        private readonly SearchDeviceDel searchDevice;
        private readonly SetDeviceDataDel setDeviceData;
        private readonly SetDeviceFileDataDel setDeviceFileData;
        private readonly SetDeviceParamDel setDeviceParam;

        #endregion
    }
}
