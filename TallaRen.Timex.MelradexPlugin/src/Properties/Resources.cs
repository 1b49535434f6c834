using System.IO;

namespace TallaRen.Timex.MelradexPlugin.Properties
{
    /// <summary>
    /// The files the plugin carries in its assembly.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The default firmware of the controller, a firmware package (zip of model/version/file).
        /// </summary>
        public static byte[] FirmwaresPackage
        {
            get
            {
                using (var stream = typeof(Resources).Assembly.GetManifestResourceStream("TallaRen.Timex.MelradexPlugin.Properties.FirmwaresPackage.zip"))
                using (var memory = new MemoryStream())
                {
                    stream.CopyTo(memory);
                    return memory.ToArray();
                }
            }
        }
    }
}
