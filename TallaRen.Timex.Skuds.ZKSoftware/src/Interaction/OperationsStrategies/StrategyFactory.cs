using System.Collections.Generic;

namespace TallaRen.Timex.Skuds.ZKSoftware.Interaction.OperationsStrategies
{
    internal static class StrategyFactory
    {
        public enum OperationsWorkMode
        {
            /// <summary>
            /// Each call runs as it is.
            /// </summary>
            Simple,

            /// <summary>
            /// The calls named in the commands for log are written to the application's log with
            /// their result and duration.
            /// </summary>
            Logging
        }

        public static IOperationsStrategy CreateStrategy(OperationsWorkMode workMode, IEnumerable<string> commandsForLog)
        {
            return workMode == OperationsWorkMode.Logging ? new LoggingStrategy(commandsForLog) : new SimpleStrategy();
        }
    }
}
