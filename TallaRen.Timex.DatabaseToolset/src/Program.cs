using System;
using System.Linq;
using TallaRen.Timex.Common.Database;
using TallaRen.Timex.Patch;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.Interfaces;

namespace TallaRen.Timex.DatabaseToolset
{
    /// <summary>
    /// The database toolset: patches the product's database on the server of the command line (--server,
    /// --database, --user, --password; no user: Windows authentication). Asked, it first backs the database up
    /// (--backupFromPatch) and repairs what the integrity check finds (--fixInvisibleProblems). Each step's
    /// progress and errors are written out; the exit code is 0 when every step succeeded.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// A full backup of the connection's database into the server's default backup folder.
        /// </summary>
        internal const string BackupCommandText =
            "DECLARE @name sysname = DB_NAME(); DECLARE @file nvarchar(260) = @name + N'_BeforePatch.bak'; " +
            "BACKUP DATABASE @name TO DISK = @file WITH INIT, STATS = 1";

        /// <summary>
        /// The integrity check of the connection's database, repairing what it can without losing data.
        /// </summary>
        internal const string IntegrityCheckCommandText =
            "ALTER DATABASE CURRENT SET SINGLE_USER WITH ROLLBACK IMMEDIATE; DBCC CHECKDB (0, REPAIR_REBUILD) WITH NO_INFOMSGS; " +
            "ALTER DATABASE CURRENT SET MULTI_USER";

        private static int Main()
        {
            var options = new Options();
            if (!options.Parsed)
            {
                return 1;
            }

            var connectionProperties = new ConnectionProperties
            {
                SqlProperties = new SqlConnectionProperties(options.Server, options.UserName, options.Password, options.UserName != null, options.Database)
            };
            var connectionString = connectionProperties.SqlProperties.ConnectionString;

            if (options.RunBackupFromPatch && !RunSqlCommand(connectionString, BackupCommandText, "Резервное копирование базы данных"))
            {
                return 1;
            }

            if (options.FixInvisibleProblems && !RunSqlCommand(connectionString, IntegrityCheckCommandText, "Проверка целостности базы данных"))
            {
                return 1;
            }

            var loggerManager = new LoggerManager();
            using (var patch = new PatchCommand(connectionProperties) { LoggerManager = loggerManager })
            {
                return Run(patch, loggerManager) ? 0 : 1;
            }
        }

        private static bool RunSqlCommand(string connectionString, string commandText, string caption)
        {
            using (var command = new AsyncSqlCommand(connectionString) { CommandText = commandText, CommandCaption = caption })
            {
                return Run(command, command.LoggerManager);
            }
        }

        /// <summary>
        /// Runs the command, writing out what it logs as it goes and its errors at the end.
        /// </summary>
        private static bool Run(ICommand command, LoggerManager loggerManager)
        {
            loggerManager.Logged += Console.WriteLine;
            command.Execute();
            loggerManager.ErrorComments.ToList().ForEach(Console.Error.WriteLine);
            return loggerManager.ErrorComments.Count == 0 && loggerManager.TaskSucceeded != false;
        }
    }
}
