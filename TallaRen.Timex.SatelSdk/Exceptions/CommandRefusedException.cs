using System;
using System.Collections.Generic;

namespace TallaRen.Timex.SatelSdk.Exceptions
{
    /// <summary>
    /// Thrown when the panel answers a command with a result other than "OK" or "accepted", e.g. a wrong user code.
    /// </summary>
    [Serializable]
    public class CommandRefusedException : Exception
    {
        private static readonly Dictionary<int, string> Results = new Dictionary<int, string>
        {
            { 0x01, "requested user code not found" },
            { 0x02, "no access" },
            { 0x08, "other error" },
            { 0x11, "can not arm, but can use force arm" },
            { 0x12, "can not arm" }
        };

        internal CommandRefusedException(int command, int result)
            : base($"The panel refused command 0x{command:X2}: result 0x{result:X2}" +
                   (Results.TryGetValue(result, out var text) ? $" ({text})." : "."))
        {
            Command = command;
            Result = result;
        }

        /// <summary>
        /// The refused command's code.
        /// </summary>
        public int Command { get; }

        /// <summary>
        /// The result code the panel answered, e.g. 0x01 for a user code it does not know.
        /// </summary>
        public int Result { get; }
    }
}
