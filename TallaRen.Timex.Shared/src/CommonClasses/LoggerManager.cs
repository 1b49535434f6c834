using System;
using System.Collections.Generic;
using TallaRen.Timex.Shared.Interfaces;

namespace TallaRen.Timex.Shared.CommonClasses
{
    /// <summary>
    /// The log of a task that a command runs: its start and result, its operations with their
    /// progress, and the comments and errors told of on the way. Each entry also goes to the
    /// application's log unless SkipLogToFile is set.
    /// </summary>
    public sealed class LoggerManager : ILogging
    {
        private readonly List<string> comments = new List<string>();
        private readonly List<string> errorComments = new List<string>();
        private readonly Stack<Operation> operations = new Stack<Operation>();

        public bool SkipLogToFile { get; set; }

        public string TaskCaption { get; private set; }

        /// <summary>
        /// Null while the task runs or before it started.
        /// </summary>
        public bool? TaskSucceeded { get; private set; }

        public int TaskErrorCode { get; private set; }

        public IReadOnlyList<string> Comments
        {
            get { return comments; }
        }

        public IReadOnlyList<string> ErrorComments
        {
            get { return errorComments; }
        }

        /// <summary>
        /// Each entry as it is logged, and the progress of the current operation ("description: done из count")
        /// each time it moves, for a program that shows them.
        /// </summary>
        public event Action<string> Logged;

        public void LogTaskStart(string caption, string taskID)
        {
            TaskCaption = caption;
            TaskSucceeded = null;
            Write(string.Format("Задача {0} ({1}) начата", caption, taskID));
        }

        public void LogTaskSucceeded()
        {
            TaskSucceeded = true;
            Write(string.Format("Задача {0} выполнена", TaskCaption));
        }

        public void LogTaskFailed(int errorCode)
        {
            TaskSucceeded = false;
            TaskErrorCode = errorCode;
            Write(string.Format("Задача {0} не выполнена, код {1}", TaskCaption, errorCode));
        }

        public void LogTaskClose()
        {
            // Operations left open by a failure end with the task.
            while (operations.Count > 0)
            {
                LogOperationClose();
            }
        }

        public void AppendComment(string comment)
        {
            comments.Add(comment);
            Write(comment);
        }

        public void AppendErrorComment(string comment)
        {
            errorComments.Add(comment);
            if (!SkipLogToFile)
            {
                TimexLog.Application.LogError(comment);
            }
        }

        public void LogOperationStart(string description, int stepsCount)
        {
            operations.Push(new Operation { Description = description, StepsCount = stepsCount });
            Write(description);
        }

        public void IncCounter(int steps)
        {
            if (operations.Count > 0)
            {
                operations.Peek().StepsDone += steps;
                OnProgress(operations.Peek().Description, operations.Peek().StepsDone, operations.Peek().StepsCount);
            }
        }

        public void LogOperationClose()
        {
            if (operations.Count == 0)
            {
                return;
            }

            var operation = operations.Pop();
            Write(string.Format("{0}: {1} из {2}", operation.Description, operation.StepsDone, operation.StepsCount));
        }

        private void Write(string message)
        {
            Logged?.Invoke(message);
            if (!SkipLogToFile)
            {
                TimexLog.Application.LogMessage(message);
            }
        }

        private void OnProgress(string description, int stepsDone, int stepsCount)
        {
            Logged?.Invoke(string.Format("{0}: {1} из {2}", description, stepsDone, stepsCount));
        }

        private sealed class Operation
        {
            public string Description;
            public int StepsCount;
            public int StepsDone;
        }
    }
}
