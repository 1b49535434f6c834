using System;
using System.Collections.Generic;
using DevExpress.Xpo;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.Interfaces;
using TallaRen.Timex.Shared.XPO.Source.Devices;
using TallaRen.Timex.Skuds.ZKSoftware.Interaction.OperationsStrategies;
using TallaRen.Timex.Skuds.ZKSoftware.Interaction.ZKSoftwareTerminal;

namespace TallaRen.Timex.Skuds.Common
{
    /// <summary>
    /// A command of the service on one ZK terminal of the store. Its task is logged in
    /// LoggerManager: a failure ends it with the error told there. The terminal is connected by
    /// the command unless the caller hands over a connected one (ManagerProvideConnection).
    /// </summary>
    internal abstract class ZKCommand : ICommand
    {
        protected ZKCommand(ICanceler canceler)
        {
            Canceler = canceler;
        }

        protected abstract string GroupID { get; }

        protected abstract string NameID { get; }

        public ICanceler Canceler { get; }

        public LoggerManager LoggerManager { get; set; } = new LoggerManager();

        public UnitOfWork UnitOfWork { get; set; }

        public Device1XPO Terminal { get; set; }

        public bool ManagerProvideConnection { get; set; }

        public NativeTerminal NativeTerminal { get; set; }

        public StrategyFactory.OperationsWorkMode WorkMode { get; set; }

        public IEnumerable<string> CommandsForLog { get; set; } = new string[0];

        public void Execute()
        {
            LoggerManager.LogTaskStart(NameID + " " + Terminal.Name, GroupID + "." + NameID);
            try
            {
                ZKInnerExecute();
                LoggerManager.LogTaskSucceeded();
            }
            catch (Exception exception)
            {
                exception.Log();
                LoggerManager.AppendErrorComment(exception.Message);
                LoggerManager.LogTaskFailed((exception as TerminalException)?.Error ?? 0);
            }
            finally
            {
                LoggerManager.LogTaskClose();
            }
        }

        protected abstract void ZKInnerExecute();

        /// <summary>
        /// Connects to the terminal as the task's first operation.
        /// </summary>
        protected void ConnectToTerminalAndSetState()
        {
            LoggerManager.LogOperationStart("Подключение к терминалу " + Terminal.Name, 1);
            try
            {
                NativeTerminal = new NativeTerminal(Terminal, WorkMode, CommandsForLog);
                NativeTerminal.Connect();
                LoggerManager.IncCounter(1);
            }
            finally
            {
                LoggerManager.LogOperationClose();
            }
        }
    }
}
