namespace TallaRen.Timex.SagemPlugin.Sagem.Properties
{
    /// <summary>
    /// The plugin's connection settings: the terminal's address on the network.
    /// </summary>
    internal sealed class ConnectionProperties
    {
        public string Ip { get; set; }

        public int Port { get; set; }
    }
}
