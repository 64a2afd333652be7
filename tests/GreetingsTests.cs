/*
 * Tests Greetings on the VMGold database. GetData with DefaultGreetings "1" returns the default
 * image for a type and subtype, while "0" returns the saved image rules. GetOwnRules pairs those
 * rules with a header and footer table so that SaveData can be handed both. Rules are added
 * without a GreeSettID, then changed, then deleted by RowStatus 3.
 */
using System.Data;
using Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold;
using Bralerio.Shared.CommonLibrary;
using Xunit;
using static BackEnd.Tests.TestDatabase;

namespace BackEnd.Tests
{
    public class GreetingsTests
    {
        private Greetings greetings = new Greetings(TestDatabase.DataLib());

        /// <summary>
        /// Reads the database's own rules, with an empty header and footer table beside them
        /// </summary>
        private DataSet GetOwnRules()
        {
            DBParameters param = new DBParameters();
            // DBParameters keeps its entries in a Dictionary, so adding the same name twice
            // throws.
            param.Add("DefaultGreetings", "0");
            DataSet dsRules = greetings.GetData(param);
            // An unnamed table added second, at index 1, which the tests fill with the header and
            // footer.
            DataTable dtGreeHF = dsRules.Tables.Add();
            dtGreeHF.Columns.Add("GreeHeader");
            dtGreeHF.Columns.Add("GreeFooter");
            return dsRules;
        }

        [Fact]
        public void GetDataWithDefaultGreetingsGivesTheDefaultsOfTheTypeAndSubType()
        {
            DBParameters param = new DBParameters();
            param.Add("DefaultGreetings", "1");
            param.Add("TypeID", 1);
            param.Add("SubTypeID", 2);

            DataRow drDefault = (DataRow)Assert.Single(greetings.GetData(param).Tables[0].Rows);
            Assert.Equal("Default/1-2.jpg", drDefault["ImagePath"]);
        }

        [Fact]
        public void SaveDataAddsChangesAndDeletesRules()
        {
            DataSet dsRules = GetOwnRules();
            AddRow(dsRules.Tables[0], "GreeGallID", 1, "FromAge", 0, "ToAge", 17, "Gender", "M", "ImagePath", "boy.jpg", "UserID", 401);
            AddRow(dsRules.Tables[0], "GreeGallID", 2, "FromAge", 0, "ToAge", 17, "Gender", "F", "ImagePath", "girl.jpg", "UserID", 401);
            greetings.SaveData(dsRules);

            dsRules = GetOwnRules();
            // Sorting by GreeSettID puts boy.jpg first only if ids grow in the order the rows were
            // added.
            DataRow[] drSaved = dsRules.Tables[0].Select("UserID = 401", "GreeSettID");
            Assert.Equal(2, drSaved.Length);
            drSaved[0]["ToAge"] = 12;
            // RowStatus 3 deletes the row on save, which leaves one rule for user 401 afterward.
            drSaved[1]["RowStatus"] = 3;
            greetings.SaveData(dsRules);

            DataRow drRead = (DataRow)Assert.Single(GetOwnRules().Tables[0].Select("UserID = 401"));
            Assert.Equal(drSaved[0]["GreeSettID"], drRead["GreeSettID"]);
            Assert.Equal("boy.jpg", drRead["ImagePath"]);
            // ToAge comes back as Int16, and a boxed int 12 does not equal a boxed short 12.
            Assert.Equal((short)12, drRead["ToAge"]);
        }

        [Fact]
        public void GetGreeHFDataGivesTheHeaderAndFooterLastSaved()
        {
            DataSet dsRules = GetOwnRules();
            AddRow(dsRules.Tables[0], "GreeGallID", 1, "FromAge", 60, "ToAge", 99, "Gender", "A", "ImagePath", "senior.jpg", "UserID", 402);
            dsRules.Tables[1].Rows.Add("Old header", "Regards");
            greetings.SaveData(dsRules);

            // A header and footer saved with no image rules replaces the last ones too
            dsRules.Tables[0].Clear();
            dsRules.Tables[1].Rows[0]["GreeHeader"] = "Dear 'client',";
            greetings.SaveData(dsRules);

            DataRow drGreeHF = (DataRow)Assert.Single(greetings.GetGreeHFData().Rows);
            Assert.Equal("Dear 'client',", drGreeHF["GreeHeader"]);
            // The footer from the first save stays, since the second save changed only the header.
            Assert.Equal("Regards", drGreeHF["GreeFooter"]);
        }
    }
}
