/*
 * Runs one SQL batch on its own connection and reports its progress as a percent counter in a
 * LoggerManager. Set CommandText and CommandCaption before Execute. Execute opens the connection,
 * runs the command through CommonStatic.ExecuteForeverIfDeadlock, then closes the connection and
 * detaches the handler. While the command runs, OnInfoMessage reads server messages. A message
 * with a nonzero class cancels the command. A message numbered 3211 moves the counter. The two
 * methods share lastPercent.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.Interfaces;

namespace TallaRen.Timex.DatabaseToolset
{
    internal sealed class AsyncSqlCommand : ICommand, IDisposable
    {
        private const int TypeOfProgressInfo = 3211;

        private readonly SqlCommand sqlCommand;
        private readonly SqlConnection sqlConnection;

        /// <summary>
        /// Percent already added to the counter. Each progress message adds only the difference, so
        /// messages of 30 and then 70 add 30 and then 40.
        /// </summary>
        private int lastPercent;

        public readonly LoggerManager LoggerManager = new LoggerManager();

        public AsyncSqlCommand(string connectionString)
        {
            var sqlConnectionStringBuilder = new SqlConnectionStringBuilder(connectionString) {AsynchronousProcessing = true};
            DbName = sqlConnectionStringBuilder.InitialCatalog;
            // With this flag set, user errors arrive as InfoMessage events instead of as
            // exceptions, so OnInfoMessage is the place that handles them.
            sqlConnection = new SqlConnection(sqlConnectionStringBuilder.ConnectionString) {FireInfoMessageEventOnUserErrors = true};
            // A timeout of 0 puts no time limit on the command.
            sqlCommand = new SqlCommand { Connection = sqlConnection, CommandTimeout = 0 };
        }

        public string DbName { get; private set; }

        public string CommandText { private get; set; }

        public string CommandCaption { private get; set; }

        public void Execute()
        {
            lastPercent = 0;
            sqlCommand.CommandText = CommandText;

            // The operation is sized at 100 units so that the counter can count percents.
            LoggerManager.LogOperationStart(CommandCaption, 100);
            
            sqlConnection.InfoMessage += OnInfoMessage;

            try
            {
                sqlConnection.Open();

                CommonStatic.ExecuteForeverIfDeadlock<SqlException>(() => sqlCommand.ExecuteReader(), ex => ex);

                LoggerManager.AppendComment(ResManager.OperationIsDone);
                // Brings the counter up to exactly 100. If the last reported progress was 99, this
                // adds 1.
                LoggerManager.IncCounter(100 - lastPercent);
            }
            catch (SqlException sqlException)
            {
                sqlException.Log();
                LoggerManager.AppendErrorComment(string.Format("{0}: {1}", ResManager.TSVProcesseVipolneniaVozniklaOshibka, sqlException.Message));
            }
            catch (Exception exception)
            {
                exception.Log();
                LoggerManager.AppendErrorComment(string.Format("{0}: {1}", ResManager.TSVProcesseVipolneniaVozniklaOshibka, exception.Message));
            }
            // Closing sits in its own try, so a failed close is only logged and the handler is
            // still detached.
            try
            {
                sqlConnection.Close();
            }
            catch (Exception exception)
            {
                exception.Log();
            }

            sqlConnection.InfoMessage -= OnInfoMessage;
            LoggerManager.LogOperationClose();
        }

        public void Dispose()
        {
            sqlCommand.Dispose();
        }

        private void OnInfoMessage(object sender, SqlInfoMessageEventArgs e)
        {
            // The first message with a nonzero class is treated as a failure. It is logged, shown
            // as an error and the running command is cancelled.
            var sqlError = e.Errors.Cast<SqlError>().FirstOrDefault(info => info.Class != 0);

            if (sqlError != null)
            {
                TimexLog.LogOperation(TimexLog.Application, string.Format("Возникла ошибка {0}", sqlError.Message));
                LoggerManager.AppendErrorComment(string.Format("{0}: {1}", ResManager.TSVProcesseVipolneniaVozniklaOshibka, sqlError.Message));
                sqlCommand.Cancel();
                return;
            }

            var progressError = e.Errors.Cast<SqlError>().LastOrDefault(err => err.Number == TypeOfProgressInfo);

            if (progressError == null)
                return;

            // Reads the digits at the start of the message. For example, "45 ..." gives 45.
            var progress = int.Parse(Regex.Match(progressError.Message, @"\d*").Value);
            // Progress is held at 99 so that the last percent is added by Execute only after the
            // command returns.
            progress = progress == 100 ? 99 : progress;
            LoggerManager.IncCounter(progress - lastPercent);
            lastPercent = progress;
        }
    }
}
