/*
 * Feeds AsyncSqlCommand made-up server messages by calling its non-public OnInfoMessage through
 * reflection, then checks the logged progress, the database name and the error comments. Also
 * checks that ExecuteForeverIfDeadlock repeats its action only on a deadlock. The helpers build
 * SqlError, SqlErrorCollection, SqlException and SqlInfoMessageEventArgs through the non-public
 * constructors and factory of System.Data.SqlClient, since these types offer no public ones.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.DatabaseToolset;
using Xunit;

namespace Timex.Tests.Toolset
{
    /// <summary>
    /// AsyncSqlCommand's handling of the server's messages and deadlocks, with the messages a server sends made
    /// here (there is no SQL Server).
    /// </summary>
    public sealed class AsyncSqlCommandTests
    {
        [Fact]
        public void ProgressFollowsThePercentMessagesAndHoldsAtNinetyNine()
        {
            // The command is never executed here. Only its message handler is called.
            using (var command = new AsyncSqlCommand("Data Source=127.0.0.1,1;Initial Catalog=Timex;Integrated Security=true"))
            {
                var logged = new List<string>();
                command.LoggerManager.Logged += logged.Add;
                // Logs the operation name and a total of 100, which the percent messages are
                // measured against.
                command.LoggerManager.LogOperationStart("Backup", 100);

                // "40 percent" is logged as 40 of 100.
                Message(command, Error(3211, 0, "40 percent processed."));
                // When one message carries 90 and then 100, only the last counts, and 100 is held
                // at 99, so a single "99 из 100" is logged.
                Message(command, Error(3211, 0, "90 percent processed."), Error(3211, 0, "100 percent processed."));
                // Message 4035 yields the database name from the quoted text and logs no progress.
                Message(command, Error(4035, 0, "Processed 344 pages for database 'Timex'."));

                Assert.Equal("Timex", command.DbName);
                Assert.Equal(new[] { "Backup", "Backup: 40 из 100", "Backup: 99 из 100" }, logged);
                Assert.Empty(command.LoggerManager.ErrorComments);
            }
        }

        [Fact]
        public void AnErrorMessageIsReportedAndStopsTheProgress()
        {
            using (var command = new AsyncSqlCommand("Data Source=127.0.0.1,1;Initial Catalog=Timex;Integrated Security=true"))
            {
                var logged = new List<string>();
                command.LoggerManager.Logged += logged.Add;
                command.LoggerManager.LogOperationStart("Backup", 100);

                // A severity-16 message becomes a prefixed error comment. The 10 percent in the
                // same message is not logged.
                Message(command, Error(3211, 0, "10 percent processed."), Error(3201, 16, "Cannot open backup device."));

                Assert.Equal(new[] { "В процессе выполнения возникла ошибка: Cannot open backup device." }, command.LoggerManager.ErrorComments);
                Assert.Equal(new[] { "Backup" }, logged);
            }
        }

        [Fact]
        public void ADeadlockRunsTheCommandAgainAndAnyOtherErrorEndsIt()
        {
            var runs = 0;
            // Two deadlocks (1205) and then a success make three runs. The second argument gives
            // the SqlException whose number is checked.
            CommonStatic.ExecuteForeverIfDeadlock<SqlException>(() =>
            {
                if (++runs < 3)
                    throw Exception(Error(1205, 13, "Transaction was deadlocked and has been chosen as the deadlock victim."));
            }, ex => ex);
            Assert.Equal(3, runs);

            runs = 0;
            // Any other number (208 here) is rethrown after the first run, with its number intact.
            var failure = Assert.Throws<SqlException>(() => CommonStatic.ExecuteForeverIfDeadlock<SqlException>(() =>
            {
                runs++;
                throw Exception(Error(208, 16, "Invalid object name 'SmenaXPO'."));
            }, ex => ex));
            Assert.Equal(1, runs);
            Assert.Equal(208, failure.Number);
        }

        /// <summary>
        /// Hands the messages to the command as its connection's InfoMessage event does.
        /// </summary>
        private static void Message(AsyncSqlCommand command, params SqlError[] errors)
        {
            // SqlInfoMessageEventArgs is built from an exception holding the errors. OnInfoMessage
            // is invoked with a null sender.
            var args = (SqlInfoMessageEventArgs) Activator.CreateInstance(typeof(SqlInfoMessageEventArgs), BindingFlags.NonPublic | BindingFlags.Instance, null,
                new object[] { Exception(errors) }, null);
            typeof(AsyncSqlCommand).GetMethod("OnInfoMessage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(command, new object[] { null, args });
        }

        private static SqlException Exception(params SqlError[] errors)
        {
            // The collection's Add is non-public, and errors are added in the order given.
            var collection = (SqlErrorCollection) Activator.CreateInstance(typeof(SqlErrorCollection), true);
            var add = typeof(SqlErrorCollection).GetMethod("Add", BindingFlags.NonPublic | BindingFlags.Instance);
            errors.ToList().ForEach(error => add.Invoke(collection, new object[] { error }));
            // CreateException takes the collection and a server version string.
            return (SqlException) typeof(SqlException).GetMethod("CreateException", BindingFlags.NonPublic | BindingFlags.Static, null,
                new[] { typeof(SqlErrorCollection), typeof(string) }, null).Invoke(null, new object[] { collection, "13.0" });
        }

        /// <summary>
        /// A server message: its number, severity class and text.
        /// </summary>
        private static SqlError Error(int number, byte errorClass, string message)
        {
            // Uses whichever non-public SqlError constructor has the most parameters. It takes
            // that many values from the front of the list, so a shorter constructor gets a prefix.
            var constructor = typeof(SqlError).GetConstructors(BindingFlags.NonPublic | BindingFlags.Instance).OrderByDescending(item => item.GetParameters().Length).First();
            var values = new object[] { number, (byte) 1, errorClass, "server", message, string.Empty, 0, 0u, null };
            return (SqlError) constructor.Invoke(values.Take(constructor.GetParameters().Length).ToArray());
        }
    }
}
