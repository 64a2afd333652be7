/*
 * Tests IntimationTemplates and ScheduledIntimations on the VMGold database, and GetIntimationData
 * through each of the three classes that implement IConfigurationSettingsDAL. Templates come from
 * GetSettings with IntiMessDetaID 0 until a message is saved, and later saves keep the saved id.
 * Schedules are added, updated, replaced by a copied group, and saved as a bundle with report
 * options. Text holding quotes, backslashes and commas checks that values are stored as written.
 */
using System.Data;
using Bralerio.AppServices.DataAccess.IDAL.VMGold;
using Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold;
using Xunit;
using static BackEnd.Tests.TestDatabase;

namespace BackEnd.Tests
{
    public class IntimationTests
    {
        private IntimationTemplates templates = new IntimationTemplates(TestDatabase.DataLib());
        private ScheduledIntimations schedules = new ScheduledIntimations(TestDatabase.DataLib());

        /// <summary>
        /// Adds a schedule row for the group with the columns that the saves read
        /// </summary>
        private static void AddSchedule(DataTable dtSchedules, int grouID, string sendValue)
        {
            // Each call adds one unsaved schedule, and SenderEmailID holds an apostrophe so every
            // save carries a quote inside a value.
            AddRow(dtSchedules, "GrouID", grouID, "IntiTypeDetaID", 1, "SendValue", sendValue, "Email", 1, "SMS", 0, "Notifications", 1,
                "ModiBy", 9, "Selected", 1, "EmaiServType", 2, "IncludeECS", 0, "IncludeMonthly", 1, "SenderEmailID", "o'neil@example.com",
                "IncludePoliWise", 1, "IsCopied", 0);
        }

        [Fact]
        public void GetSettingsGivesTheApplicationsTemplatesWithTheirDefaultText()
        {
            DataRow drTemplate = (DataRow)Assert.Single(templates.GetSettings(7, 2).Rows);
            // IntiMessDetaID 0 means no message is saved yet, so the subject is the template's
            // default text.
            Assert.Equal(0, drTemplate["IntiMessDetaID"]);
            Assert.Equal(3, drTemplate["IntiTypeDetaID"]);
            Assert.Equal("Premium due", drTemplate["MailSubj"]);
        }

        [Fact]
        public void SaveSettingsOfTemplatesAddsThenUpdatesMessagesWithTextAsWritten()
        {
            DataTable dtTemplates = templates.GetSettings(7, 1);
            // An apostrophe, a backslash followed by n, and quoted words must all come back
            // unchanged, with no escape read into them.
            dtTemplates.Rows[0]["MailBody"] = @"It's due, see C:\Reports\n 'now'";
            templates.SaveSettings(dtTemplates);
            DataTable dtSaved = templates.GetSettings(7, 1);
            dtSaved.Rows[0]["SMSText"] = "Due, today";
            templates.SaveSettings(dtSaved);

            DataTable dtRead = templates.GetSettings(7, 1);
            Assert.Equal(2, dtRead.Rows.Count);
            // A nonzero id after the first save shows that it added a message; the same id after
            // the second save shows an update.
            Assert.NotEqual(0, dtSaved.Rows[0]["IntiMessDetaID"]);
            Assert.Equal(dtSaved.Rows[0]["IntiMessDetaID"], dtRead.Rows[0]["IntiMessDetaID"]);
            Assert.Equal(@"It's due, see C:\Reports\n 'now'", dtRead.Rows[0]["MailBody"]);
            Assert.Equal("Due, today", dtRead.Rows[0]["SMSText"]);
        }

        [Fact]
        public void GetIntimationDataGivesTheSavedMessageOrWithResetTheDefault()
        {
            DataTable dtTemplates = templates.GetSettings(7, 1);
            // Rows[1] is taken to be template 2, which is the id GetIntimationData is asked for
            // below.
            dtTemplates.Rows[1]["MailSubj"] = "Your SIP";
            templates.SaveSettings(dtTemplates);

            IConfigurationSettingsDAL[] dals = { new DefaultSettings(TestDatabase.DataLib()), templates, schedules };
            foreach (IConfigurationSettingsDAL dal in dals)
            {
                Assert.Equal("Your SIP", ((DataRow)Assert.Single(dal.GetIntimationData(2, false).Rows))["MailSubj"]);
                // With reset true the default subject comes back even though a changed one is
                // saved.
                Assert.Equal("SIP due", ((DataRow)Assert.Single(dal.GetIntimationData(2, true).Rows))["MailSubj"]);
            }
        }

        [Fact]
        public void SaveSettingsOfSchedulesAddsUpdatesAndReplacesCopiedGroups()
        {
            DataTable dtSchedules = schedules.GetSettings(501, 1);
            AddSchedule(dtSchedules, 501, "1");
            AddSchedule(dtSchedules, 501, "2");
            schedules.SaveSettings(dtSchedules);
            DataTable dtSaved = schedules.GetSettings(501, 1);
            dtSaved.Rows[1]["SendValue"] = "3";
            schedules.SaveSettings(dtSaved);

            DataTable dtRead = schedules.GetSettings(501, 1);
            Assert.Equal(2, dtRead.Rows.Count);
            // The same ScheIntiID, with still two rows, shows the change updated the saved
            // schedule.
            Assert.Equal(dtSaved.Rows[1]["ScheIntiID"], dtRead.Rows[1]["ScheIntiID"]);
            Assert.Equal("3", dtRead.Rows[1]["SendValue"]);
            Assert.Equal("o'neil@example.com", dtRead.Rows[1]["SenderEmailID"]);

            // Clone copies the columns but no rows, so dtCopied holds only the one schedule added
            // next.
            DataTable dtCopied = dtRead.Clone();
            AddSchedule(dtCopied, 501, "5");
            dtCopied.Rows[0]["IsCopied"] = 1;
            schedules.SaveSettings(dtCopied);
            // IsCopied 1 makes the save replace the group's schedules, leaving one row, "5".
            Assert.Equal("5", ((DataRow)Assert.Single(schedules.GetSettings(501, 1).Rows))["SendValue"]);
        }

        [Fact]
        public void SaveSettingsOfAScheduleBundleReplacesTheValidChosenReportOptions()
        {
            DataSet dsSchedules = schedules.GetDefaultSettings(503, 1, 0);
            AddSchedule(dsSchedules.Tables["IntimationData"], 503, "1");
            // The table name is spelled as GetDefaultSettings names it.
            DataTable dtOptions = dsSchedules.Tables["InimationReportOptions"];
            AddRow(dtOptions, "GrouID", 503, "IntiTypeDetaID", 1, "RepoOptiID", 1, "RepoValue", "PDF", "OptiValue", 1, "IsValid", 1);
            AddRow(dtOptions, "GrouID", 503, "IntiTypeDetaID", 1, "RepoOptiID", 2, "RepoValue", "XLS", "OptiValue", 0, "IsValid", 1);
            AddRow(dtOptions, "GrouID", 503, "IntiTypeDetaID", 1, "RepoOptiID", 3, "RepoValue", "CSV", "OptiValue", 1, "IsValid", 0);
            schedules.SaveSettings(dsSchedules);
            // Saving the read-back bundle again must not double its rows, as the single rows below
            // show.
            schedules.SaveSettings(schedules.GetDefaultSettings(503, 1, 0));

            DataSet dsRead = schedules.GetDefaultSettings(503, 1, 0);
            Assert.Equal(1, ((DataRow)Assert.Single(dsRead.Tables["IntimationData"].Rows))["IncludePoliWise"]);
            // Only PDF is kept, because XLS has OptiValue 0 and CSV has IsValid 0.
            Assert.Equal("PDF", ((DataRow)Assert.Single(dsRead.Tables["InimationReportOptions"].Rows))["RepoValue"]);
        }
    }
}
