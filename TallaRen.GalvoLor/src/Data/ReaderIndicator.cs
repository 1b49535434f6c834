namespace TallaRen.GalvoLor.Data {
    /// <summary>
    /// One signal of a reader: the on/off pattern as a bit mask, the period of one pattern step and
    /// the number of repeats (-1 repeats for as long as the state lasts).
    /// </summary>
    public sealed class ReaderIndicator {
        public ReaderIndicator(uint mask, byte period, sbyte count) {
            this.Mask = mask;
            this.Period = period;
            this.Count = count;
        }

        public uint Mask { get; }

        public byte Period { get; }

        public sbyte Count { get; }

        public override bool Equals(object obj) =>
            obj is ReaderIndicator other && this.Mask == other.Mask && this.Period == other.Period && this.Count == other.Count;

        public override int GetHashCode() {
            unchecked {
                return ((int)this.Mask * 397 ^ this.Period) * 397 ^ this.Count;
            }
        }
    }
}
