using System.IO;

namespace TallaRen.Timex.PullZKPlugin.Properties
{
    /// <summary>
    /// The plugin's resources: FirmwaresPackage is the package of the panel's firmwares
    /// (FirmwaresPackage.zip beside this file, embedded in the assembly).
    /// </summary>
    internal static class Resources
    {
        internal static byte[] FirmwaresPackage
        {
            get
            {
                using (var stream = typeof(Resources).Assembly.GetManifestResourceStream("TallaRen.Timex.PullZKPlugin.Properties.FirmwaresPackage.zip"))
                using (var memory = new MemoryStream())
                {
                    stream.CopyTo(memory);
                    return memory.ToArray();
                }
            }
        }
    }
}
