/*
 * Implements IPullSdk by sending every call through one Invoke wrapper to the current worker SDK;
 * a derived class can override Invoke to wrap that same path, for example with a lock. When a call
 * finds the worker's process ended, Invoke swaps in the SDK that recreate returns. It then turns
 * the failure into a DeviceException with code -1, so callers see it as a lost connection.
 */
using System;

using WebSupergoo.TaskGarden;

namespace TallaRen.Timex.PullZKPlugin.Sdk.Proxy
{
    /// <summary>
    /// Hands each call on to the SDK of a worker. When the worker has ended, the SDK is made again
    /// through recreate, and the call fails as a lost connection (-1), since the handles of the old
    /// worker are gone with it.
    /// </summary>
    internal class UnsafeSdkProxy : IPullSdk
    {
        /// <summary>
        /// Takes the ended SDK and returns its replacement; it runs once for each call that hits an
        /// ended worker.
        /// </summary>
        private readonly Func<IPullSdk, IPullSdk> recreate;
        /// <summary>
        /// Not readonly because it is replaced after each worker loss, and all later calls go to
        /// the new instance.
        /// </summary>
        private IPullSdk sdk;

        public UnsafeSdkProxy(IPullSdk sdk, Func<IPullSdk, IPullSdk> recreate)
        {
            this.sdk = sdk;
            this.recreate = recreate;
        }

        protected virtual T Invoke<T>(Func<IPullSdk, T> call)
        {
            try
            {
                return call(this.sdk);
            }
            catch (RemoteProcessTerminatedException)
            {
                // The replacement is stored before the throw, so the very next call already goes
                // to the new worker; other exception types pass through untouched. If recreate
                // itself throws, that exception escapes instead and sdk keeps the old instance.
                this.sdk = this.recreate(this.sdk);
                throw new DeviceException(-1);
            }
        }

        public int Connect(string protocol) => this.Invoke(item => item.Connect(protocol));

        /// <summary>
        /// Disconnect has no result, so the lambda returns a dummy 0 to fit the generic Invoke and
        /// still gets the same recovery.
        /// </summary>
        public void Disconnect(int handle) => this.Invoke(item => { item.Disconnect(handle); return 0; });

        public int PullLastError() => this.Invoke(item => item.PullLastError());

        public int ControlDevice(int handle, int operationID, int param1, int param2, int param3, int param4, string options) =>
            this.Invoke(item => item.ControlDevice(handle, operationID, param1, param2, param3, param4, options));

        public int DeleteDeviceData(int handle, string tableName, string data, string options) =>
            this.Invoke(item => item.DeleteDeviceData(handle, tableName, data, options));

        public BufferQueryResult GetDeviceData(int handle, int bufferSize, string tableName, string fieldNames, string filter, string options) =>
            this.Invoke(item => item.GetDeviceData(handle, bufferSize, tableName, fieldNames, filter, options));

        public int GetDeviceDataCount(int handle, string tableName, string filter, string options) =>
            this.Invoke(item => item.GetDeviceDataCount(handle, tableName, filter, options));

        public BufferQueryResult GetDeviceParam(int handle, int bufferSize, string items) =>
            this.Invoke(item => item.GetDeviceParam(handle, bufferSize, items));

        public BufferQueryResult GetRtLog(int handle, int bufferSize) => this.Invoke(item => item.GetRtLog(handle, bufferSize));

        public int GetRtLog(int handle, byte[] buffer, int bufferSize) => this.Invoke(item => item.GetRtLog(handle, buffer, bufferSize));

        public int ModifyIPAddress(string commType, string address, string buffer) =>
            this.Invoke(item => item.ModifyIPAddress(commType, address, buffer));

        public BufferQueryResult SearchDevice(string type, string address, int bufferSize) =>
            this.Invoke(item => item.SearchDevice(type, address, bufferSize));

        public int SearchDevice(string type, string address, byte[] buffer) => this.Invoke(item => item.SearchDevice(type, address, buffer));

        public int SetDeviceData(int handle, string tableName, string data, string options) =>
            this.Invoke(item => item.SetDeviceData(handle, tableName, data, options));

        public int SetDeviceFileData(int handle, string fileName, byte[] buffer, string options) =>
            this.Invoke(item => item.SetDeviceFileData(handle, fileName, buffer, options));

        public int SetDeviceParam(int handle, string itemValues) => this.Invoke(item => item.SetDeviceParam(handle, itemValues));
    }
}
