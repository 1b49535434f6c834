using System;

namespace TallaRen.Timex.Skuds.ZKSoftware.Interaction.OperationsStrategies
{
    /// <summary>
    /// How ZKSdkProxy runs each SDK call, named for the strategy by the SDK member.
    /// </summary>
    internal interface IOperationsStrategy
    {
        /// <summary>
        /// Raised when a call throws, before the exception goes on to the caller.
        /// </summary>
        event Action<Exception> Failed;

        T Execute<T>(Func<T> operation, string operationName);

        void Execute(Action operation, string operationName);
    }
}
