using System;
using System.Data;
using Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold;
using Bralerio.Shared.DataAccess;
using SqlServerStandIn;
using Xunit;

namespace BackEnd.Tests
{
    public class DefaultSettingsTests
    {
        private DefaultSettings settings = new DefaultSettings(new DataLib(MariaDBFactory.Instance, MariaDBFactory.ConnectionString, "VMGold"));

        /// <summary>
        /// A new settings table with one unsaved row a setting master id and value pair
        /// </summary>
        private static DataTable NewSettings(int userID, params object[] mastIDsAndValues)
        {
            DataTable dtSettings = new DataTable();
            dtSettings.Columns.Add("SettID");
            dtSettings.Columns.Add("SettMastID", typeof(int));
            dtSettings.Columns.Add("SettValue");
            dtSettings.Columns.Add("UserID", typeof(int));
            for (int i = 0; i < mastIDsAndValues.Length; i += 2)
            {
                dtSettings.Rows.Add(DBNull.Value, mastIDsAndValues[i], mastIDsAndValues[i + 1], userID);
            }
            return dtSettings;
        }

        [Fact]
        public void SaveSettingsAddsNewRowsAndUpdatesSavedOnes()
        {
            settings.SaveSettings(NewSettings(101, 1, "dd/MM/yyyy", 2, "INR"));
            DataTable dtSaved = settings.GetSettings(101, 1);
            dtSaved.Rows[1]["SettValue"] = "USD";
            settings.SaveSettings(dtSaved);

            DataTable dtRead = settings.GetSettings(101, 1);
            Assert.Equal(2, dtRead.Rows.Count);
            Assert.Equal("dd/MM/yyyy", dtRead.Rows[0]["SettValue"]);
            Assert.Equal("USD", dtRead.Rows[1]["SettValue"]);
            Assert.Equal(dtSaved.Rows[1]["SettID"], dtRead.Rows[1]["SettID"]);
        }

        [Fact]
        public void GetSettingsGivesOnlyTheUsersSettingsOfTheApplication()
        {
            settings.SaveSettings(NewSettings(102, 1, "yyyy-MM-dd", 3, "hi"));
            settings.SaveSettings(NewSettings(103, 1, "MM/dd/yyyy"));

            DataTable dtRead = settings.GetSettings(102, 1);
            Assert.Single(dtRead.Rows);
            Assert.Equal(1, dtRead.Rows[0]["SettMastID"]);
            Assert.Equal("yyyy-MM-dd", dtRead.Rows[0]["SettValue"]);
            Assert.Equal(102, dtRead.Rows[0]["UserID"]);
            Assert.Equal("hi", settings.GetSettings(102, 2).Rows[0]["SettValue"]);
        }
    }
}
