using System.Data;
using System.Data.Common;

namespace Bralerio.Shared.DataAccess
{
    /// <summary>
    /// Runs commands on the database server. Each call opens its own connection through the
    /// provider factory and connection string that the library is created with.
    /// </summary>
    public class DataLib
    {
        private DbProviderFactory providerFactory = null;
        private string connectionString = "";

        /// <summary>
        /// Constructor to initialise the provider, the connection string and the database in use
        /// </summary>
        /// <param name="factory">Provider factory, SqlClientFactory.Instance for SQL Server</param>
        /// <param name="connString">Connection string of the server</param>
        /// <param name="dbInUse">Name of the database in use</param>
        public DataLib(DbProviderFactory factory, string connString, string dbInUse)
        {
            providerFactory = factory;
            connectionString = connString;
            DBInUse = dbInUse;
        }

        /// <summary>
        /// Name of the database in use
        /// </summary>
        public string DBInUse { get; private set; }

        /// <summary>
        /// Runs a text command and returns its first result set as a table of its own
        /// </summary>
        public DataTable GetDataTable(string commandText)
        {
            DataSet dsResult = ExecuteDataset(CommandType.Text, commandText);
            DataTable dtResult = dsResult.Tables[0];
            dsResult.Tables.Remove(dtResult);
            return dtResult;
        }

        /// <summary>
        /// Runs a command and returns every result set, in order
        /// </summary>
        public DataSet ExecuteDataset(CommandType commandType, string commandText, params IDbDataParameter[] commandParameters)
        {
            DataSet dsResult = new DataSet();
            using (DbConnection connection = CreateConnection())
            using (DbCommand command = CreateCommand(connection, commandType, commandText, commandParameters))
            {
                DbDataAdapter adapter = providerFactory.CreateDataAdapter();
                adapter.SelectCommand = command;
                try
                {
                    adapter.Fill(dsResult);
                }
                finally
                {
                    // Frees the caller's parameters for its next call
                    command.Parameters.Clear();
                }
            }
            return dsResult;
        }

        /// <summary>
        /// Runs a command and returns the number of rows it changed
        /// </summary>
        public int ExecuteNonQuery(CommandType commandType, string commandText, params IDbDataParameter[] commandParameters)
        {
            using (DbConnection connection = CreateConnection())
            using (DbCommand command = CreateCommand(connection, commandType, commandText, commandParameters))
            {
                try
                {
                    connection.Open();
                    return command.ExecuteNonQuery();
                }
                finally
                {
                    command.Parameters.Clear();
                }
            }
        }

        /// <summary>
        /// Creates a connection to the server
        /// </summary>
        private DbConnection CreateConnection()
        {
            DbConnection connection = providerFactory.CreateConnection();
            connection.ConnectionString = connectionString;
            return connection;
        }

        /// <summary>
        /// Creates a command on the connection with the caller's parameters
        /// </summary>
        private DbCommand CreateCommand(DbConnection connection, CommandType commandType, string commandText, IDbDataParameter[] commandParameters)
        {
            DbCommand command = providerFactory.CreateCommand();
            command.Connection = connection;
            command.CommandType = commandType;
            command.CommandText = commandText;
            foreach (IDbDataParameter parameter in commandParameters)
            {
                command.Parameters.Add(parameter);
            }
            return command;
        }
    }
}
