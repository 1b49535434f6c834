using System;

namespace TallaRen.Timex.SatelPlugin.Common
{
    public sealed partial class IntegraSdkContainer
    {
        /// <summary>
        /// Runs a control command of the SDK with the stored user code, which must have been set.
        /// </summary>
        private void RunOperationWithUserCode<T>(Action<int, T> operation, T argument)
        {
            if (!userCode.HasValue)
                throw new InvalidOperationException("Set UserCode before sending a control command to the panel.");
            operation(userCode.Value, argument);
        }
    }
}
