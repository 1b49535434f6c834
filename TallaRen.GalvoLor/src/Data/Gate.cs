/*
 * Pairs a gate number with a mutable door-number list that starts empty.
 */
namespace TallaRen.GalvoLor.Data {
    using System.Collections.Generic;

    public sealed class Gate {
        public Gate() { this.Doors = new List<byte>(); }

        public byte Number { get; set; }

        public List<byte> Doors { get; }
    }
}
