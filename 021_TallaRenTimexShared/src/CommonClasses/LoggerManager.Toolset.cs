using System;

namespace TallaRen.Timex.Shared.CommonClasses
{
    public sealed partial class LoggerManager
    {
        /// <summary>
        /// Each entry as it is logged, and the progress of the current operation ("description: done из count")
        /// each time it moves, for a program that shows them.
        /// </summary>
        public event Action<string> Logged;

        private void OnProgress(string description, int stepsDone, int stepsCount)
        {
            Logged?.Invoke(string.Format("{0}: {1} из {2}", description, stepsDone, stepsCount));
        }
    }
}
