/*
 * Holds one numbered access level as a number plus a list of entries, each naming a zone, an
 * access mode, a reader and a trigger flag. Both classes share one equality pattern. The public
 * operators go through static object.Equals, which settles the null and same-reference cases and
 * then calls the Equals(object) override. That override type-checks and hands off to a private
 * member-by-member comparison. GetHashCode mixes the same members with a multiply-by-397-and-XOR
 * chain, so equal ZoneAndAccessMode entries always hash alike.
 */
using System;
using System.Collections.Generic;

namespace TallaRen.GalvoLor.Data
{
    /// <summary>
    /// Represents the access level of Melradex controller.
    /// </summary>
    [Serializable]
    public sealed class AccessLevel
    {
        /// <summary>
        /// Initializes instance.
        /// </summary>
        public AccessLevel()
        {
            // The list is created once here and the property has no setter, so callers fill it in
            // place rather than replacing it; it is not null for an instance built by this
            // constructor.
            ZoneAndAccessModes = new CustomList<ZoneAndAccessMode>();
        }

        /// <summary>
        /// Access level number.
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// The list of combinations of zones and access modes.
        /// </summary>
        public List<ZoneAndAccessMode> ZoneAndAccessModes { get; }

        private bool Equals(AccessLevel other)
        {
            // The list pair goes through object.Equals, so whether two levels with equal entries
            // in distinct list instances count as equal depends on the Equals the list type
            // defines.
            return Number == other.Number && Equals(ZoneAndAccessModes, other.ZoneAndAccessModes);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            var i = obj as AccessLevel;
            return i != null && Equals(i);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Example: Number 2 gives 2*397 = 794, which is then XORed with the list's hash.
                // Unchecked lets large Numbers wrap instead of throwing under checked builds, and
                // the ?. guard gives 0 for a null list.
                return (Number*397) ^ (ZoneAndAccessModes?.GetHashCode() ?? 0);
            }
        }

        public static bool operator ==(AccessLevel left,
                                       AccessLevel right)
        {
            // Static object.Equals returns true for two nulls, false when only one side is null,
            // and otherwise calls the virtual override, so a == b does not throw on null.
            return Equals(left, right);
        }

        public static bool operator !=(AccessLevel left,
                                       AccessLevel right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Represents combination of zone and access mode.
        /// </summary>
        [Serializable]
        public sealed class ZoneAndAccessMode
        {
            /// <summary>
            /// Zone number.
            /// </summary>
            public byte ZoneNumber { get; set; }

            /// <summary>
            /// Access mode.
            /// </summary>
            public EAccessMode AccessMode { get; set; }

            /// <summary>
            /// Reader number.
            /// </summary>
            public byte ReaderNumber { get; set; }

            /// <summary>
            /// True if trigger mode is on.
            /// </summary>
            public bool IsTriggerModeOn { get; set; }

            private bool Equals(ZoneAndAccessMode other)
            {
                return ZoneNumber == other.ZoneNumber &&
                       AccessMode == other.AccessMode &&
                       ReaderNumber == other.ReaderNumber &&
                       IsTriggerModeOn == other.IsTriggerModeOn;
            }

            public override bool Equals(object obj)
            {
                if (ReferenceEquals(null, obj))
                    return false;
                if (ReferenceEquals(this, obj))
                    return true;
                var i = obj as ZoneAndAccessMode;
                return i != null && Equals(i);
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    // Worked example: zone 1, CardOrPin (2), reader 3 and trigger on (bool hash 1)
                    // give 1, then 397^2 = 399, then 158403^3 = 158400, then 62884800^1 =
                    // 62884801.
                    var hashCode = ZoneNumber.GetHashCode();
                    // The enum is cast to byte, so its underlying value enters the hash directly:
                    // 1 to 3 for the named modes, or 0 for a fresh entry whose AccessMode was
                    // never set.
                    hashCode = (hashCode*397) ^ (byte)AccessMode;
                    hashCode = (hashCode*397) ^ ReaderNumber.GetHashCode();
                    hashCode = (hashCode*397) ^ IsTriggerModeOn.GetHashCode();
                    return hashCode;
                }
            }

            public static bool operator ==(ZoneAndAccessMode left,
                                           ZoneAndAccessMode right)
            {
                return Equals(left, right);
            }

            public static bool operator !=(ZoneAndAccessMode left,
                                           ZoneAndAccessMode right)
            {
                return !Equals(left, right);
            }

            /// <summary>
            /// Access mode.
            /// </summary>
            public enum EAccessMode : byte
            {
                /// <summary>
                /// Card only.
                /// </summary>
                Card = 1,

                /// <summary>
                /// Card or PIN.
                /// </summary>
                CardOrPin,

                /// <summary>
                /// Card and PIN.
                /// </summary>
                CardAndPin
            }
        }
    }
}
