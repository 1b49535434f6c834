namespace TallaRen.GalvoLor.Data {
    using System.Collections.Generic;

    /// <summary>
    /// How a reader's code is cut into groups: the rule type, the code length in bits and up to
    /// eight groups of bits with their parity settings.
    /// </summary>
    public sealed class ReaderRule {
        public ushort Number { get; set; }

        public byte Type { get; set; }

        public ushort Length { get; set; }

        public List<Group> Groups { get; } = new List<Group>();

        /// <summary>
        /// A run of bits of the code, and the parity bit that checks it.
        /// </summary>
        public sealed class Group {
            public byte Start { get; set; }

            public byte Length { get; set; }

            public byte CrcByteNumber { get; set; }

            public byte CrcStatus { get; set; }

            public bool IsActive { get; set; }
        }
    }
}
