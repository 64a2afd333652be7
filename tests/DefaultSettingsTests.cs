/*
 * Tests DefaultSettings on the VMGold database that TestDatabase.DataLib opens, so a reachable
 * server with the procedures loaded is needed. One path saves a single settings table built by
 * NewSettings. The other reads a bundle of named tables with GetDefaultSettings, fills it in
 * SaveNewBundle and saves the whole DataSet. Each test reads and writes only user and IFA ids that
 * no other test in this file uses, so one test's saves do not show up in another's reads.
 */
using System;
using System.Data;
using System.Linq;
using Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold;
using Xunit;
using static BackEnd.Tests.TestDatabase;

namespace BackEnd.Tests
{
    public class DefaultSettingsTests
    {
        /// <summary>
        /// This is a field initializer, and xUnit makes a new instance per test, so each test gets
        /// its own DefaultSettings.
        /// </summary>
        private DefaultSettings settings = new DefaultSettings(TestDatabase.DataLib());

        /// <summary>
        /// A new settings table with an unsaved row for each setting master id and value pair
        /// </summary>
        private static DataTable NewSettings(int userID, params object[] mastIDsAndValues)
        {
            DataTable dtSettings = new DataTable();
            dtSettings.Columns.Add("SettID");
            dtSettings.Columns.Add("SettMastID", typeof(int));
            dtSettings.Columns.Add("SettValue");
            dtSettings.Columns.Add("UserID", typeof(int));
            // Values come in pairs of master id and value: NewSettings(101, 1, "dd/MM/yyyy", 2,
            // "INR") gives two rows for user 101, and an odd count throws on the last i + 1.
            for (int i = 0; i < mastIDsAndValues.Length; i += 2)
            {
                // SettID is DBNull, so the row has no saved id, and SaveSettings adds it as a new
                // row.
                dtSettings.Rows.Add(DBNull.Value, mastIDsAndValues[i], mastIDsAndValues[i + 1], userID);
            }
            return dtSettings;
        }

        /// <summary>
        /// Reads the bundle of a user and IFA, adds a row to each of its seven saved tables and
        /// saves it
        /// </summary>
        private void SaveNewBundle(int userID, int ifaid)
        {
            // Reading first gives every table its name and columns, which AddRow needs because it
            // sets values by column name.
            DataSet dsSettings = settings.GetDefaultSettings(userID, 1, ifaid);
            AddRow(dsSettings.Tables["DefaultSettings"], "SettMastID", 1, "SettValue", "dd/MM/yyyy", "UserID", userID, "IFAID", ifaid);
            AddRow(dsSettings.Tables["RiskProfile"], "ProfMastID", 1, "Type", "Equity", "Conservative", 10m, "UserID", userID);
            AddRow(dsSettings.Tables["GoalRecomendation"], "GoalMastID", 1, "FundType", "Debt", "GoalToYears", 5, "UserID", userID);
            AddRow(dsSettings.Tables["AutoImportSettings"], "IFAID", ifaid, "AutoImpEmailID", "import@example.com", "IsEnabledMF", true, "UserID", userID);
            // DiscType holds the IFA id as text, which is the key the tests later select by, as in
            // "DiscType = '301'".
            AddRow(dsSettings.Tables["WMDisclaimerSettings"], "DiscType", ifaid.ToString(), "Disc", "Past returns");
            AddRow(dsSettings.Tables["ARNExpiry"], "DistID", ifaid, "ExpiDateCAMS", new DateTime(2027, 3, 31), "CreaBy", userID, "CamsID", "C1");
            AddRow(dsSettings.Tables["SelfAUMRec"], "IFAID", ifaid, "OTP", 1234);
            settings.SaveSettings(dsSettings);
        }

        [Fact]
        public void SaveSettingsAddsNewRowsAndUpdatesSavedOnes()
        {
            settings.SaveSettings(NewSettings(101, 1, "dd/MM/yyyy", 2, "INR"));
            DataTable dtSaved = settings.GetSettings(101, 1);
            // Rows[1] is taken to be master id 2, which assumes the read returns rows in the order
            // they were saved.
            dtSaved.Rows[1]["SettValue"] = "USD";
            settings.SaveSettings(dtSaved);

            DataTable dtRead = settings.GetSettings(101, 1);
            // Two rows rather than three, together with the kept SettID below, show that the
            // changed row was updated rather than added again.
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
            // Assert.Equal on objects compares with Equals, so SettMastID must come back as Int32;
            // a long or string 1 would fail.
            Assert.Equal(1, dtRead.Rows[0]["SettMastID"]);
            Assert.Equal("yyyy-MM-dd", dtRead.Rows[0]["SettValue"]);
            Assert.Equal(102, dtRead.Rows[0]["UserID"]);
            // Master id 3 is read back under application 2, not 1, so a setting's application
            // follows its master id.
            Assert.Equal("hi", settings.GetSettings(102, 2).Rows[0]["SettValue"]);
        }

        [Fact]
        public void SaveSettingsOfABundleUpdatesEachSavedTable()
        {
            SaveNewBundle(201, 301);
            DataSet dsSaved = settings.GetDefaultSettings(201, 1, 301);
            dsSaved.Tables["DefaultSettings"].Rows[0]["SettValue"] = "yyyy-MM-dd";
            dsSaved.Tables["RiskProfile"].Rows[0]["Conservative"] = 15m;
            dsSaved.Tables["GoalRecomendation"].Rows[0]["FundType"] = "Equity";
            dsSaved.Tables["AutoImportSettings"].Rows[0]["AutoImpEmailID"] = "new@example.com";
            dsSaved.Tables["WMDisclaimerSettings"].Select("DiscType = '301'")[0]["Disc"] = "Changed";
            dsSaved.Tables["ARNExpiry"].Rows[0]["CamsID"] = "C2";
            dsSaved.Tables["SelfAUMRec"].Rows[0]["OTP"] = 4321;
            settings.SaveSettings(dsSaved);

            DataSet dsRead = settings.GetDefaultSettings(201, 1, 301);
            // Assert.Single on the first three tables shows the save updated their rows in place;
            // the other tables are checked only at Rows[0].
            Assert.Equal("yyyy-MM-dd", ((DataRow)Assert.Single(dsRead.Tables["DefaultSettings"].Rows))["SettValue"]);
            Assert.Equal(15m, ((DataRow)Assert.Single(dsRead.Tables["RiskProfile"].Rows))["Conservative"]);
            Assert.Equal("Equity", ((DataRow)Assert.Single(dsRead.Tables["GoalRecomendation"].Rows))["FundType"]);
            Assert.Equal("new@example.com", dsRead.Tables["AutoImportSettings"].Rows[0]["AutoImpEmailID"]);
            Assert.Equal("Changed", dsRead.Tables["WMDisclaimerSettings"].Select("DiscType = '301'")[0]["Disc"]);
            Assert.Equal("C2", dsRead.Tables["ARNExpiry"].Rows[0]["CamsID"]);
            Assert.Equal(4321, dsRead.Tables["SelfAUMRec"].Rows[0]["OTP"]);
        }

        [Fact]
        public void GetDefaultSettingsGivesTheUsersAndIFAsRowsInNamedTables()
        {
            SaveNewBundle(202, 302);
            SaveNewBundle(203, 303);

            DataSet dsRead = settings.GetDefaultSettings(202, 1, 302);
            // The eight tables come in a fixed order. ARNExpiryGet gets no row from SaveNewBundle,
            // yet it returns the expiry date saved through ARNExpiry.
            string[] names = { "DefaultSettings", "RiskProfile", "GoalRecomendation", "AutoImportSettings", "WMDisclaimerSettings", "ARNExpiry", "ARNExpiryGet", "SelfAUMRec" };
            Assert.Equal(names, dsRead.Tables.Cast<DataTable>().Select(table => table.TableName));
            // The bundle of user 203 and IFA 303 is saved too, so single rows here show that the
            // read filters by both ids.
            Assert.Equal(302, ((DataRow)Assert.Single(dsRead.Tables["DefaultSettings"].Rows))["IFAID"]);
            Assert.Equal(202, ((DataRow)Assert.Single(dsRead.Tables["RiskProfile"].Rows))["UserID"]);
            Assert.Equal(202, ((DataRow)Assert.Single(dsRead.Tables["GoalRecomendation"].Rows))["UserID"]);
            Assert.Equal(true, ((DataRow)Assert.Single(dsRead.Tables["AutoImportSettings"].Rows))["IsEnabledMF"]);
            Assert.Equal(302, ((DataRow)Assert.Single(dsRead.Tables["ARNExpiry"].Rows))["DistID"]);
            Assert.Equal(new DateTime(2027, 3, 31), ((DataRow)Assert.Single(dsRead.Tables["ARNExpiryGet"].Rows))["ExpiDateCAMS"]);
            Assert.Equal(302, ((DataRow)Assert.Single(dsRead.Tables["SelfAUMRec"].Rows))["IFAID"]);
        }
    }
}
