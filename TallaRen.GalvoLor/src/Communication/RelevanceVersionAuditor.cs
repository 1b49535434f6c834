using TallaRen.GalvoLor.Commands;
using TallaRen.GalvoLor.Commands.Settings;

namespace TallaRen.GalvoLor.Communication
{
    /// <summary>
    /// Checks that the controller runs the firmware and hardware this SDK is made for. It registers
    /// itself on the connector, which asks it before every command; the firmware version is the
    /// one from the last descriptor read.
    /// </summary>
    public sealed class RelevanceVersionAuditor
    {
        /// <summary>
        /// The controller firmware whose commands this SDK sends.
        /// </summary>
        public const uint RelevantFirmwareVersion = 6012;

        /// <summary>
        /// The controller hardware this SDK is made for.
        /// </summary>
        public const uint RelevantHardwareVersion = 4;

        private readonly Connector connector;

        internal RelevanceVersionAuditor(Connector connector)
        {
            this.connector = connector;
            connector.VersionAuditor = this;
        }

        public bool ShouldCheckRelevanceVersion { get; set; }

        /// <summary>
        /// Zero until a descriptor has been read.
        /// </summary>
        public uint FirmwareVersion { get; set; }

        /// <summary>
        /// Reads the descriptor from the controller.
        /// </summary>
        public bool IsRelevanceVersion
        {
            get
            {
                var descriptor = new DescriptorReader(connector).Get();
                return descriptor.FirmwareVersion == RelevantFirmwareVersion &&
                       descriptor.HardwareVersion == RelevantHardwareVersion;
            }
        }

        /// <summary>
        /// With the check on, refuses every command to a controller with other firmware, except the
        /// descriptor read, the restart and the firmware update that bring it to this version. The
        /// descriptor is read first when no version is known yet.
        /// </summary>
        internal void CheckRelevanceVersion(ECommandAction action)
        {
            if (!ShouldCheckRelevanceVersion || action == ECommandAction.ReadDescriptor ||
                action == ECommandAction.Restart || action == ECommandAction.UpdateFirmware)
            {
                return;
            }

            if (FirmwareVersion == 0)
            {
                new DescriptorReader(connector).Get();
            }

            if (FirmwareVersion != RelevantFirmwareVersion)
            {
                throw new GalvoLorException(EErrors.NotRelevantFirmwareVersion);
            }
        }
    }
}
