namespace TallaRen.GalvoLor.Communication
{
    /// <summary>
    /// Where and how Connector reaches one controller. Timeouts are in milliseconds; a failed
    /// exchange is tried RetryCount times in all, waiting RetryInterval after the first failure
    /// and RetryCoeff times longer after each next one.
    /// </summary>
    public sealed class ConnectionProperties
    {
        public ConnectionProperties()
            : this(null, 0, 0, 3000, 3000, 3000, 1000, 2, 4)
        {
        }

        public ConnectionProperties(string ip, ushort port, uint password, int connectTimeout, int sendTimeout,
            int receiveTimeout, int retryInterval, int retryCoeff, int retryCount)
        {
            Ip = ip;
            Port = port;
            Password = password;
            ConnectTimeout = connectTimeout;
            SendTimeout = sendTimeout;
            ReceiveTimeout = receiveTimeout;
            RetryInterval = retryInterval;
            RetryCoeff = retryCoeff;
            RetryCount = retryCount;
        }

        public string Ip { get; set; }

        public ushort Port { get; set; }

        /// <summary>
        /// Sent at the end of every request; the controller refuses a request with another one.
        /// </summary>
        public uint Password { get; set; }

        public int ConnectTimeout { get; set; }

        public int SendTimeout { get; set; }

        public int ReceiveTimeout { get; set; }

        public int RetryInterval { get; set; }

        public int RetryCoeff { get; set; }

        public int RetryCount { get; set; }
    }
}
