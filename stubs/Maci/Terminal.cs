// Stand-in for the MACI library's terminal and connection classes: a connection reaches the simulated
// terminal plugged in at its address (SimulatedTerminal), and the proxies it creates work on that terminal.
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    public class ConnectionParameters
    {
    }

    public class TcpConnectionParameters : ConnectionParameters, ITcpConnectionParameters
    {
        private string ipAddress;
        private ushort port;

        public void SetIpAddress(string ip_address) => this.ipAddress = ip_address;

        public string GetIpAddress() => this.ipAddress;

        public void SetPortNumber(ushort port) => this.port = port;

        public ushort GetPort() => this.port;
    }

    /// <summary>
    /// A connection to one terminal. Each call finds the terminal again, so a terminal that is unplugged
    /// meanwhile fails the call as a lost connection would.
    /// </summary>
    public class Terminal
    {
        private string address;

        public void Connect(ConnectionParameters parameters, ApplicationProtocol application)
        {
            var tcp = (TcpConnectionParameters)parameters;
            this.address = $"{tcp.GetIpAddress()}:{tcp.GetPort()}";
            SimulatedTerminal.Connected(this.address);
        }

        public byte[] Ping(byte[] echo)
        {
            SimulatedTerminal.Connected(this.Address);
            return (byte[])echo.Clone();
        }

        public DatabaseProxy CreateDatabaseProxy(uint db_id) => new DatabaseProxy(this.Address);

        public LogProxy CreateLogProxy() => new LogProxy(this.Address);

        public ConfigProxy CreateConfigProxy() => new ConfigProxy(this.Address);

        public ScheduleManager CreateScheduleManager() => new ScheduleManager(this.Address);

        public BioManager CreateBioManager() => new BioManager(this.Address);

        private string Address => this.address ?? throw new COMException("The terminal is not connected.");
    }
}
