using System;
using TallaRen.Timex.Shared.CommonClasses;

namespace TallaRen.Timex.Skuds.ZKSoftware.Interaction
{
    internal sealed partial class ZKSdkProxy : IRemoteZKSdk, zkemkeeper.IZKEM, IDisposable
    {
        /// <summary>
        /// Makes the SDK object anew: from the constructor, and after a call through the strategy
        /// threw, since an SDK object whose call failed that way (its COM server gone) answers no
        /// more. The new object is not connected. The product hosts the SDK in a worker process
        /// named after the terminal, whose calls give up after the timeout; no such host is here,
        /// and the object is made in this process.
        /// </summary>
        private void RecreateSdk()
        {
            // The first call, from the constructor, is the one that finds no SDK yet.
            if (remoteSdk == null)
            {
                strategy.Failed += exception => RecreateSdk();
            }

            ReleaseSdk();
            remoteSdk = new RemoteZKSdk();
            TimexLog.Application.LogMessage(string.Format("ZK SDK created for {0}", name));
        }

        private void ReleaseSdk()
        {
            (remoteSdk as IDisposable)?.Dispose();
            remoteSdk = null;
        }

        public bool Connect_Net(string IPAdd, int Portl) => strategy.Execute(() => remoteSdk.Connect_Net(IPAdd, Portl), "Connect_Net");

        public void Disconnect() => strategy.Execute(() => remoteSdk.Disconnect(), "Disconnect");

        public bool RefreshData(int dwMachineNumber) => strategy.Execute(() => remoteSdk.RefreshData(dwMachineNumber), "RefreshData");

        public bool SetUserFaceStr(int dwMachineNumber, string dwEnrollNumber, int dwFaceIndex, string TmpData, int TmpLength) => strategy.Execute(() => remoteSdk.SetUserFaceStr(dwMachineNumber, dwEnrollNumber, dwFaceIndex, TmpData, TmpLength), "SetUserFaceStr");

        public bool DelUserFace(int dwMachineNumber, string dwEnrollNumber, int dwFaceIndex) => strategy.Execute(() => remoteSdk.DelUserFace(dwMachineNumber, dwEnrollNumber, dwFaceIndex), "DelUserFace");

        public bool SetTZInfo(int dwMachineNumber, int TZIndex, string TZ) => strategy.Execute(() => remoteSdk.SetTZInfo(dwMachineNumber, TZIndex, TZ), "SetTZInfo");

        public bool SSR_SetUserTZStr(int dwMachineNumber, string dwEnrollNumber, string TZs) => strategy.Execute(() => remoteSdk.SSR_SetUserTZStr(dwMachineNumber, dwEnrollNumber, TZs), "SSR_SetUserTZStr");
    }
}
