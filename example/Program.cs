/*
 * Builds a DataLib on MariaDBFactory for the VMGold database. It saves two settings rows for user
 * 7 through DefaultSettings, then reads back user 7's settings for application 1 and prints each
 * one's ids and value.
 */
using System;
using System.Data;
using Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold;
using Bralerio.Shared.DataAccess;
using SqlServerStandIn;

namespace Example
{
    /// <summary>
    /// Saves two settings for a user and prints what GetSettings reads back
    /// </summary>
    public class Program
    {
        public static void Main()
        {
            // The connection string comes from BACKEND_CONNECTION when it is set, else from a
            // server on this machine.
            DataLib dataLib = new DataLib(MariaDBFactory.Instance, MariaDBFactory.ConnectionString, "VMGold");
            DefaultSettings settings = new DefaultSettings(dataLib);

            DataTable dtSettings = new DataTable();
            dtSettings.Columns.Add("SettID");
            dtSettings.Columns.Add("SettMastID");
            dtSettings.Columns.Add("SettValue");
            dtSettings.Columns.Add("UserID");
            dtSettings.Rows.Add("", 1, "dd/MM/yyyy", 7);
            dtSettings.Rows.Add("", 2, "INR", 7);
            settings.SaveSettings(dtSettings);

            foreach (DataRow drSetting in settings.GetSettings(7, 1).Rows)
            {
                Console.WriteLine("SettID " + drSetting["SettID"] + ", SettMastID " + drSetting["SettMastID"] + ": " + drSetting["SettValue"]);
            }
        }
    }
}
