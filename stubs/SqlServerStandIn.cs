// Stand-in for SQL Server, which can't run here. It is handed to DataLib in place of
// SqlClientFactory.Instance and runs the stored procedure calls that DataLib sends on MariaDB
// through MySqlConnector. The library itself doesn't reference it.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace SqlServerStandIn
{
    /// <summary>
    /// Provider factory that stands in for SqlClientFactory
    /// </summary>
    public class MariaDBFactory : DbProviderFactory
    {
        /// <summary>
        /// The one instance, as SqlClientFactory.Instance
        /// </summary>
        public static readonly MariaDBFactory Instance = new MariaDBFactory();

        /// <summary>
        /// The MariaDB server: the setting BACKEND_CONNECTION, else this machine
        /// </summary>
        public static string ConnectionString
        {
            get { return Environment.GetEnvironmentVariable("BACKEND_CONNECTION") ?? "Server=localhost;User ID=backend;Password=backend"; }
        }

        public override DbConnection CreateConnection()
        {
            return new MySqlConnection();
        }

        public override DbCommand CreateCommand()
        {
            return new ProcedureCommand();
        }

        public override DbDataAdapter CreateDataAdapter()
        {
            return new ProcedureDataAdapter();
        }
    }

    /// <summary>
    /// Fills a DataSet from a ProcedureCommand
    /// </summary>
    internal class ProcedureDataAdapter : DbDataAdapter
    {
    }

    /// <summary>
    /// Takes a SQL Server procedure call with its SqlParameters and runs it as a MariaDB CALL
    /// </summary>
    internal class ProcedureCommand : DbCommand
    {
        private SqlParameterCollection parameters = new SqlCommand().Parameters;

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get; set; }
        protected override DbTransaction DbTransaction { get; set; }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return parameters; }
        }

        public override void Cancel()
        {
        }

        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return new SqlParameter();
        }

        public override int ExecuteNonQuery()
        {
            return CreateCall().ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            return CreateCall().ExecuteScalar();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return CreateCall().ExecuteReader(behavior);
        }

        /// <summary>
        /// Turns "EXECUTE db.owner.proc args" (Text) or "db.owner.proc" (StoredProcedure) into
        /// CALL db.proc(...). Text arguments go in the order written, StoredProcedure parameters
        /// by name; the procedure's parameters that get none get NULL, as SQL Server gives them
        /// their defaults. String literals and parameter values are bound, so quotes and
        /// backslashes reach the server as given.
        /// </summary>
        private MySqlCommand CreateCall()
        {
            Match procedure = Regex.Match(CommandText, @"^\s*(?:EXECUTE\s+)?(\w+)\.\w+\.(\w+)\s*(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            MySqlCommand call = new MySqlCommand("", (MySqlConnection)Connection);
            List<string> names = new List<string>();
            using (MySqlCommand lookup = new MySqlCommand("SELECT PARAMETER_NAME FROM information_schema.PARAMETERS WHERE SPECIFIC_SCHEMA = @db AND SPECIFIC_NAME = @proc AND ROUTINE_TYPE = 'PROCEDURE' ORDER BY ORDINAL_POSITION", call.Connection))
            {
                lookup.Parameters.AddWithValue("@db", procedure.Groups[1].Value);
                lookup.Parameters.AddWithValue("@proc", procedure.Groups[2].Value);
                using (MySqlDataReader reader = lookup.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        names.Add(reader.GetString(0));
                    }
                }
            }
            MatchCollection written = Regex.Matches(procedure.Groups[3].Value, @"'(?:[^']|'')*'|[^,\s]+");
            List<string> arguments = new List<string>();
            for (int i = 0; i < names.Count; i++)
            {
                string argument = CommandType == CommandType.StoredProcedure ? "@" + names[i] : i < written.Count ? written[i].Value : "NULL";
                if (argument.StartsWith("'"))
                {
                    call.Parameters.AddWithValue("@p" + i, argument.Substring(1, argument.Length - 2).Replace("''", "'"));
                    argument = "@p" + i;
                }
                else if (argument.StartsWith("@"))
                {
                    int index = parameters.IndexOf(argument);
                    call.Parameters.AddWithValue("@p" + i, index < 0 ? DBNull.Value : parameters[index].Value ?? DBNull.Value);
                    argument = "@p" + i;
                }
                arguments.Add(argument);
            }
            call.CommandText = "CALL " + procedure.Groups[1].Value + "." + procedure.Groups[2].Value + "(" + string.Join(",", arguments) + ")";
            return call;
        }
    }
}
