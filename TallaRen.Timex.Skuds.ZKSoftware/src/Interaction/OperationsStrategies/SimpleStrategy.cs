/*
 * Execute hands each call to Run. If the call throws, Execute first passes the exception to
 * Failed's subscribers and then rethrows it. The Action overload wraps its call so it goes through
 * the same path.
 */
using System;

namespace TallaRen.Timex.Skuds.ZKSoftware.Interaction.OperationsStrategies
{
    /// <summary>
    /// Runs each call as it is and tells of a call that threw.
    /// </summary>
    internal class SimpleStrategy : IOperationsStrategy
    {
        public event Action<Exception> Failed;

        public T Execute<T>(Func<T> operation, string operationName)
        {
            try
            {
                return Run(operation, operationName);
            }
            catch (Exception exception)
            {
                Failed?.Invoke(exception);
                throw;
            }
        }

        public void Execute(Action operation, string operationName)
        {
            Execute(() =>
            {
                operation();
                return true;
            }, operationName);
        }

        /// <summary>
        /// Subclasses override only this to wrap a call, while Execute still raises Failed.
        /// </summary>
        protected virtual T Run<T>(Func<T> operation, string operationName)
        {
            return operation();
        }
    }
}
