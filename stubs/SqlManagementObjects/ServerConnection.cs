// Stand-in for SQL Server Management Objects (SMO), namespace Microsoft.SqlServer.Management.Common: the served SMO
// package restores but does not load under Mono (its SqlClient needs Windows' native network layer). A
// ServerConnection runs a script the way SMO does: split into batches at the lines that hold only GO, each batch
// sent in turn on one connection of the framework's SqlClient.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.SqlServer.Management.Common
{
    public sealed class ServerConnection
    {
        private static readonly Regex BatchSeparator = new Regex(@"^\s*GO\s*$", RegexOptions.IgnoreCase);

        public string ConnectionString { get; set; }

        /// <summary>
        /// Seconds each batch may run (0: no limit).
        /// </summary>
        public int StatementTimeout { get; set; } = 600;

        /// <summary>
        /// Runs the script's batches in order on one connection, stopping at the first that fails
        /// (SqlException); the rows each one affected, summed.
        /// </summary>
        public int ExecuteNonQuery(string sqlCommand)
        {
            var affected = 0;
            using (var connection = new SqlConnection(ConnectionString))
            {
                connection.Open();
                foreach (var batch in SplitBatches(sqlCommand))
                {
                    using (var command = new SqlCommand(batch, connection) { CommandTimeout = StatementTimeout })
                    {
                        affected += Math.Max(0, command.ExecuteNonQuery());
                    }
                }
            }

            return affected;
        }

        /// <summary>
        /// The script's batches: the text between GO lines, blank ones left out.
        /// </summary>
        private static List<string> SplitBatches(string script)
        {
            var batches = new List<string>();
            var batch = new StringBuilder();
            foreach (var line in script.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None))
            {
                if (BatchSeparator.IsMatch(line))
                {
                    Add(batches, batch);
                }
                else
                {
                    batch.AppendLine(line);
                }
            }

            Add(batches, batch);
            return batches;
        }

        private static void Add(List<string> batches, StringBuilder batch)
        {
            if (batch.ToString().Trim().Length > 0)
            {
                batches.Add(batch.ToString());
            }

            batch.Clear();
        }
    }
}
