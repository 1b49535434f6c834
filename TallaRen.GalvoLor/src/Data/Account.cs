/*
 * Holds one account record: eight boolean privilege flags, the account number, card 1's PIN and
 * card number, an access level held as an int, and the card's activation and deactivation times.
 * Equality compares all fourteen properties, and the hash folds in the same fourteen, so two
 * accounts that compare equal produce the same hash. The public operators route through static
 * object.Equals, which settles the null and same-reference cases before the override's type check.
 */
using System;

namespace TallaRen.GalvoLor.Data
{
    /// <summary>
    /// Represents the account of Melradex controller.
    /// </summary>
    [Serializable]
    public sealed class Account
    {
        /// <summary>
        /// Open master.
        /// </summary>
        public bool IsOpenMaster { get; set; }

        /// <summary>
        /// Supervisor going through.
        /// </summary>
        public bool IsNPersonsRule { get; set; }

        /// <summary>
        /// Control of closing.
        /// </summary>
        public bool IsSecureMaster { get; set; }

        /// <summary>
        /// Control of removal from protection.
        /// </summary>
        public bool IsUnsecureMaster { get; set; }

        /// <summary>
        /// Unblock master.
        /// </summary>
        public bool IsUnblockMaster { get; set; }

        /// <summary>
        /// User absent on a job.
        /// </summary>
        public bool IsZppCheat { get; set; }

        /// <summary>
        /// First card unblock.
        /// </summary>
        public bool IsFirstCardUnblock { get; set; }

        /// <summary>
        /// Control of leaving master.
        /// </summary>
        public bool IsLeftOpenMaster { get; set; }

        /// <summary>
        /// Account number.
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// Card 1 pin number.
        /// </summary>
        public int Card1Pin { get; set; }

        /// <summary>
        /// Card 1 personal number.
        /// </summary>
        public ulong Card1Number { get; set; }

        /// <summary>
        /// Access level 1.
        /// </summary>
        public int AccessLevel1 { get; set; }

        /// <summary>
        /// Activation time of the card 1.
        /// </summary>
        public DateTime Card1ActivationTime { get; set; }

        /// <summary>
        /// Deactivation time of the card 1.
        /// </summary>
        public DateTime Card1DeactivationTime { get; set; }

        private bool Equals(Account other)
        {
            // DateTime.Equals compares ticks only, so activation times that differ just in
            // DateTimeKind still count as equal; every other member is a plain value comparison.
            return IsOpenMaster == other.IsOpenMaster &&
                   IsNPersonsRule == other.IsNPersonsRule &&
                   IsSecureMaster == other.IsSecureMaster &&
                   IsUnsecureMaster == other.IsUnsecureMaster &&
                   IsUnblockMaster == other.IsUnblockMaster &&
                   IsZppCheat == other.IsZppCheat &&
                   IsFirstCardUnblock == other.IsFirstCardUnblock &&
                   IsLeftOpenMaster == other.IsLeftOpenMaster &&
                   Number == other.Number &&
                   Card1Pin == other.Card1Pin &&
                   Card1Number == other.Card1Number &&
                   AccessLevel1 == other.AccessLevel1 &&
                   Card1ActivationTime.Equals(other.Card1ActivationTime) &&
                   Card1DeactivationTime.Equals(other.Card1DeactivationTime);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            var i = obj as Account;
            // Any object that is not an Account makes the as-cast yield null, so the result is
            // false rather than an exception.
            return i != null && Equals(i);
        }

        public override int GetHashCode()
        {
            // Unchecked lets the repeated multiplication by 397 wrap on overflow instead of
            // throwing when the project builds with overflow checking.
            unchecked
            {
                // The chain starts from the first flag's hash, 1 for true and 0 for false. Each
                // step multiplies by 397 and then XORs in the next member; for example, true then
                // false gives 1*397 ^ 0 = 397.
                var hashCode = IsOpenMaster.GetHashCode();
                hashCode = (hashCode * 397) ^ IsNPersonsRule.GetHashCode();
                hashCode = (hashCode * 397) ^ IsSecureMaster.GetHashCode();
                hashCode = (hashCode * 397) ^ IsUnsecureMaster.GetHashCode();
                hashCode = (hashCode * 397) ^ IsUnblockMaster.GetHashCode();
                hashCode = (hashCode * 397) ^ IsZppCheat.GetHashCode();
                hashCode = (hashCode * 397) ^ IsFirstCardUnblock.GetHashCode();
                hashCode = (hashCode * 397) ^ IsLeftOpenMaster.GetHashCode();
                // Int members such as Number, Card1Pin and AccessLevel1 are XORed in as their own
                // value, which is what their GetHashCode returns.
                hashCode = (hashCode * 397) ^ Number;
                hashCode = (hashCode * 397) ^ Card1Pin;
                // The 64-bit card number contributes through ulong.GetHashCode, which folds its
                // upper and lower 32-bit halves together.
                hashCode = (hashCode * 397) ^ Card1Number.GetHashCode();
                hashCode = (hashCode * 397) ^ AccessLevel1;
                hashCode = (hashCode * 397) ^ Card1ActivationTime.GetHashCode();
                hashCode = (hashCode * 397) ^ Card1DeactivationTime.GetHashCode();
                // All members are settable, so the hash changes whenever any of them does; an
                // account used as a dictionary key or set element must not be modified while
                // stored.
                return hashCode;
            }
        }

        public static bool operator ==(Account left,
                                       Account right)
        {
            // A == b is true for two nulls and false when only one side is null, with no
            // exception.
            return Equals(left, right);
        }

        public static bool operator !=(Account left,
                                       Account right)
        {
            return !Equals(left, right);
        }
    }
}
