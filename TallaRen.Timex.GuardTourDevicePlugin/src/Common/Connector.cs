namespace TallaRen.Timex.GuardTourDevicePlugin.Common
{
    using System;
    using System.Configuration;
    using TallaRen.Timex.GuardTourDeviceSDK;

    /// <summary>
    /// One USB connection to the reader generation of an sdk: opened when created, closed when
    /// disposed, so each device call is wrapped in a using block.
    /// </summary>
    internal sealed class Connector : IDisposable
    {
        /// <summary>
        /// The appSettings key of the distributor this installation was supplied by. Only readers
        /// that this distributor may register take commands.
        /// </summary>
        private const string DistributorSetting = "GuardTourDistributor";

        public Connector(SdkBase sdk)
        {
            this.Sdk = sdk;
            this.IsConnected = sdk.OpenConnection();
        }

        public SdkBase Sdk { get; }

        /// <summary>
        /// Whether the USB connection opened, that is whether a reader of this generation is
        /// attached.
        /// </summary>
        public bool IsConnected { get; }

        /// <summary>
        /// Throws UsbConnectionException unless the installation's distributor may register the
        /// distributor read from the reader. Without the setting no reader is accepted.
        /// </summary>
        public void CheckDistributor()
        {
            string distributor = ConfigurationManager.AppSettings[DistributorSetting];
            if (string.IsNullOrEmpty(distributor) || !this.Sdk.CheckDistributor(distributor, this.Sdk.GetDistributor()))
            {
                throw new UsbConnectionException();
            }
        }

        public void Dispose()
        {
            // A connection that did not open has nothing to close.
            if (this.IsConnected)
            {
                this.Sdk.CloseConnection();
            }
        }
    }
}
