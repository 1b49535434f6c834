namespace TallaRen.Timex.PullZKPlugin.Sdk
{
    /// <summary>
    /// The calls of the PullSDK native library, as PullSdk makes them. Negative results are errors
    /// (see SdkCommon.CheckRet); a handle comes from Connect.
    /// </summary>
    public interface IPullSdk
    {
        int Connect(string protocol);

        void Disconnect(int handle);

        int PullLastError();

        int ControlDevice(int handle, int operationID, int param1, int param2, int param3, int param4, string options);

        int DeleteDeviceData(int handle, string tableName, string data, string options);

        BufferQueryResult GetDeviceData(int handle, int bufferSize, string tableName, string fieldNames, string filter, string options);

        int GetDeviceDataCount(int handle, string tableName, string filter, string options);

        BufferQueryResult GetDeviceParam(int handle, int bufferSize, string items);

        BufferQueryResult GetRtLog(int handle, int bufferSize);

        int GetRtLog(int handle, byte[] buffer, int bufferSize);

        int ModifyIPAddress(string commType, string address, string buffer);

        BufferQueryResult SearchDevice(string type, string address, int bufferSize);

        int SearchDevice(string type, string address, byte[] buffer);

        int SetDeviceData(int handle, string tableName, string data, string options);

        int SetDeviceFileData(int handle, string fileName, byte[] buffer, string options);

        int SetDeviceParam(int handle, string itemValues);
    }

    /// <summary>
    /// A buffer the library filled, with the call's result.
    /// </summary>
    public sealed class BufferQueryResult
    {
        public byte[] Buffer { get; set; }

        public int QueryResult { get; set; }
    }
}
