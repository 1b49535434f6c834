using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using TallaRen.Timex.SDK.ExternalSystem;

namespace TallaRen.Timex.Common.Others
{
    /// <summary>
    /// The firmware images that come with the product. A firmware package is a zip archive whose entries
    /// are named "model/version/file"; its images are kept as files under FirmwaresFolder, in the same
    /// layout, and read from there when a device is updated.
    /// </summary>
    public static class FirmwaresUpdateManager
    {
        /// <summary>
        /// The package of all devices' firmwares that the installation puts beside the programs.
        /// </summary>
        public const string DefaultPackageName = "Firmwares.zip";

        public static string FirmwaresFolder =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Timex", "Firmwares");

        /// <summary>
        /// Keeps the images of the package under FirmwaresFolder and describes each one; FileName is the
        /// kept file, FirmwareData is left for LoadFirmwareFromFile. Entries not in the model/version/file
        /// layout are skipped.
        /// </summary>
        public static IEnumerable<DeviceFirmwareInfo> GetFirmwaresInfoFromArchive(byte[] package)
        {
            var firmwares = new List<DeviceFirmwareInfo>();
            using (var archive = new ZipArchive(new MemoryStream(package), ZipArchiveMode.Read))
            {
                foreach (var entry in archive.Entries)
                {
                    var parts = entry.FullName.Split('/');
                    if (parts.Length != 3 || parts.Any(string.IsNullOrEmpty))
                    {
                        continue;
                    }

                    var fileName = Path.Combine(FirmwaresFolder, parts[0], parts[1], parts[2]);
                    Directory.CreateDirectory(Path.GetDirectoryName(fileName));
                    entry.ExtractToFile(fileName, true);
                    firmwares.Add(new DeviceFirmwareInfo { DeviceModel = parts[0], Version = parts[1], FileName = fileName });
                }
            }

            return firmwares;
        }

        public static byte[] LoadFirmwareFromFile(string fileName)
        {
            return File.ReadAllBytes(fileName);
        }

        /// <summary>
        /// Keeps the images of the default package (beside the running program) under FirmwaresFolder;
        /// without the package there is nothing to update.
        /// </summary>
        public static void UpdateFirmwaresFromDefaultPackage()
        {
            var package = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DefaultPackageName);
            if (File.Exists(package))
            {
                GetFirmwaresInfoFromArchive(File.ReadAllBytes(package)).ToList();
            }
        }
    }
}
