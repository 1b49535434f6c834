using System;

namespace TallaRen.Timex.Skuds.PullZK.Interaction
{
    /// <summary>
    /// A negative return code of a Pull SDK call.
    /// </summary>
    internal sealed class PullZKException : Exception
    {
        public PullZKException(long errorCode)
            : base(string.Format("Pull SDK error {0}", errorCode))
        {
            ErrorCode = errorCode;
        }

        public long ErrorCode { get; }
    }
}
