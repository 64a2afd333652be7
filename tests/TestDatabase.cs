using System.Data;
using Bralerio.Shared.DataAccess;
using SqlServerStandIn;

namespace BackEnd.Tests
{
    /// <summary>
    /// The database that the tests use, through the stand-in for SQL Server
    /// </summary>
    internal static class TestDatabase
    {
        /// <summary>
        /// DataLib on the stand-in with VMGold in use, as db/load.sh loads it
        /// </summary>
        public static DataLib DataLib()
        {
            return new DataLib(MariaDBFactory.Instance, MariaDBFactory.ConnectionString, "VMGold");
        }

        /// <summary>
        /// Adds a row with the named values to a table
        /// </summary>
        public static void AddRow(DataTable table, params object[] namesAndValues)
        {
            DataRow row = table.NewRow();
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                row[(string)namesAndValues[i]] = namesAndValues[i + 1];
            }
            table.Rows.Add(row);
        }
    }
}
