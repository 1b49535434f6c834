using System;
using System.Collections.Generic;
using System.Diagnostics;
using TallaRen.Timex.Shared.CommonClasses;

namespace TallaRen.Timex.Skuds.ZKSoftware.Interaction.OperationsStrategies
{
    /// <summary>
    /// Writes the calls named in the commands for log to the application's log, with their result
    /// and duration.
    /// </summary>
    internal sealed class LoggingStrategy : SimpleStrategy
    {
        private readonly HashSet<string> commandsForLog;

        public LoggingStrategy(IEnumerable<string> commandsForLog)
        {
            this.commandsForLog = new HashSet<string>(commandsForLog);
        }

        protected override T Run<T>(Func<T> operation, string operationName)
        {
            if (!commandsForLog.Contains(operationName))
            {
                return operation();
            }

            var watch = Stopwatch.StartNew();
            var result = operation();
            TimexLog.Application.LogMessage(string.Format("ZK SDK {0}: {1} ({2} ms)", operationName, result, watch.ElapsedMilliseconds));
            return result;
        }
    }
}
