using System;
using TallaRen.Timex.SDKService.SDKClasses;

namespace TallaRen.Timex.SDKInternal.Common
{
    /// <summary>
    /// A session of the SDK service for a plugin's calls, logged out on Dispose.
    /// </summary>
    public sealed class SdkWrapper : IDisposable
    {
        private readonly ISDKService service;
        private readonly string session;

        public SdkWrapper()
        {
            this.service = new ISDKServiceImpl(new TimexSdkUserProvider(), new HeartBeatChecker(), new SdkCallbackProvider());
            this.session = this.service.LogonUser("Plugin", string.Empty);
        }

        public T GetData<T>(Func<ISDKService, string, T> getData)
        {
            return getData(this.service, this.session);
        }

        public void Dispose()
        {
            this.service.LogoutUser(this.session);
        }
    }
}
