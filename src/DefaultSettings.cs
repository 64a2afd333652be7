/*
 * Reads and writes application settings through the DataLib passed to the constructor. Every
 * procedure name is built as database.owner.procedure, and the database comes from
 * DBSettings.CommonDBName(dataLibrary.DBInUse) except where a fixed name is written in.
 * GetSettings and GetIntimationData put their arguments straight into an EXECUTE string and return
 * one table. GetDefaultSettings sends typed parameters and gives names to the eight result tables
 * it expects. The DataSet overload of SaveSettings reads those tables by the same indices and
 * saves them in a fixed order, one procedure call per row. This class opens no transaction of its
 * own, so rows sent before an exception stay sent as far as this code goes.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Bralerio.AppServices.DataAccess.IDAL.VMGold;
using Bralerio.Shared.CommonLibrary;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold;

namespace Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold
{
    /// <summary>
    /// Provides Settings related dataservices
    /// </summary>
    public class DefaultSettings : IConfigurationSettingsDAL, IConfigurationSettingsDALExtended
    {
        /// <summary>
        /// Set once by the constructor and used by every method, both to choose the database name
        /// (DBInUse) and to run each command. If it is null, each call fails inside its try block,
        /// and that exception is rethrown to the caller.
        /// </summary>
        private DataLib dataLibrary = null;
        /// <summary>
        /// Constructor to initialise data library
        /// </summary>
        /// <param name="dataLib"></param>
        public DefaultSettings(DataLib dataLib)
        {
            dataLibrary = dataLib;
        }
        /// <summary>
        /// Returns Settings data for the user and Application
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="appID"></param>
        public DataTable GetSettings(int userID, int appID)
        {
            string strSql = "";
            DataTable dtSettings = null;
            try
            {
                // The two integers go into the text in the order appID, userID. For example, appID
                // 3 and userID 12 give "EXECUTE <db>.<owner>.spApplicationSettingsGet 3,12".
                // GetDefaultSettings runs the same procedure with a third IFAID argument.
                strSql = "EXECUTE " + DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spApplicationSettingsGet " + appID + "," + userID;
                dtSettings = dataLibrary.GetDataTable(strSql);
            }
            catch (SqlException sqlExpn)
            {
                // Each catch block in this class ends in a bare throw, which keeps the original
                // stack trace. The caller gets the same SqlException or other exception, and never
                // a null or false result.
                throw;
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {

            }
            // Returns whatever GetDataTable produced, with no null check or reshaping here.
            return dtSettings;
        }

        /// <summary>
        /// Calls spApplicationSettingsGet as a stored procedure with named parameters instead of
        /// inlined text. It returns the full DataSet with its tables renamed, so callers can find
        /// them by name as well as by index.
        /// </summary>
        public DataSet GetDefaultSettings(int userID, int appID, int ifaid)
        {
            string strSql = "";
            DataSet dtSettings = null;
            IDbDataParameter[] prmParam = null;
            try
            {
                // With CommandType.StoredProcedure these names must match the procedure's
                // parameter names. Their order in the array is not what binds them.
                prmParam = new IDbDataParameter[3];
                prmParam[0] = new SqlParameter("@appID", System.Data.SqlDbType.Int);
                prmParam[1] = new SqlParameter("@userID", System.Data.SqlDbType.Int);
                prmParam[2] = new SqlParameter("@IFAID", System.Data.SqlDbType.Int);

                prmParam[0].Value = appID;
                prmParam[1].Value = userID;
                prmParam[2].Value = ifaid;
                // There is no EXECUTE prefix here because the command type is StoredProcedure, so
                // the text is only the qualified procedure name.
                strSql = DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spApplicationSettingsGet ";

                dtSettings = dataLibrary.ExecuteDataset(CommandType.StoredProcedure, strSql, prmParam);
                // The renaming assumes the procedure returns at least eight result sets in this
                // order. If it returns fewer, Tables[n] throws, the exception is rethrown, and no
                // DataSet is returned. SaveSettings(DataSet) reads tables 0–5 and 7 by these same
                // positions.
                dtSettings.Tables[0].TableName = "DefaultSettings";
                dtSettings.Tables[1].TableName = "RiskProfile";
                dtSettings.Tables[2].TableName = "GoalRecomendation";
                dtSettings.Tables[3].TableName = "AutoImportSettings";
                dtSettings.Tables[4].TableName = "WMDisclaimerSettings";
                dtSettings.Tables[5].TableName = "ARNExpiry";
                dtSettings.Tables[6].TableName = "ARNExpiryGet";
                dtSettings.Tables[7].TableName = "SelfAUMRec";
            }
            catch (SqlException sqlExpn)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {

            }
            return dtSettings;
        }
        /// <summary>
        /// Updates common application settings data
        /// </summary>
        /// <param name="settingData"></param>
        public bool SaveSettings(DataTable settingData)
        {
            string strSql = "";
            string strSettID = "";
            IDbDataParameter[] prmParam = null;
            try
            {
                // Makes one spApplicationSettingsSave call for each row, with four parameters and
                // no IFAID. An empty table sends nothing and still returns true.
                foreach (DataRow drSetting in settingData.Rows)
                {
                    // Convert.ToString turns both null and DBNull into an empty string, so a row
                    // with no SettID is sent with SettID 0. For example, DBNull gives "", which
                    // then becomes "0", which then becomes the integer 0.
                    if (System.Convert.ToString((drSetting["SettID"])) == null || System.Convert.ToString((drSetting["SettID"])) == "")
                        strSettID = "0";
                    else
                        strSettID = System.Convert.ToString((drSetting["SettID"]));

                    // The text command lists @SettID,@SettMastID,@SettValue,@UserID after EXECUTE,
                    // and each of these is filled from prmParam.
                    strSql = "EXECUTE " + DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spApplicationSettingsSave @SettID,@SettMastID,@SettValue,@UserID";
                    prmParam = new IDbDataParameter[4];
                    prmParam[0] = new SqlParameter("@SettID", System.Data.SqlDbType.Int);
                    prmParam[1] = new SqlParameter("@SettMastID", System.Data.SqlDbType.Int);
                    prmParam[2] = new SqlParameter("@SettValue", System.Data.SqlDbType.VarChar);
                    prmParam[3] = new SqlParameter("@UserID", System.Data.SqlDbType.Int);
                    // Convert.ToInt32 throws FormatException on a non-numeric SettID such as
                    // "abc". That stops the loop, and rows already sent stay sent.
                    prmParam[0].Value = System.Convert.ToInt32(strSettID);
                    // SettMastID and UserID get no empty check like SettID does, so a DBNull in
                    // either throws InvalidCastException.
                    prmParam[1].Value = System.Convert.ToInt32(drSetting["SettMastID"]);
                    prmParam[2].Value = System.Convert.ToString(drSetting["SettValue"]);
                    prmParam[3].Value = System.Convert.ToInt32((drSetting["UserID"]));
                    dataLibrary.ExecuteNonQuery(CommandType.Text, strSql, prmParam);
                }
            }
            catch (SqlException sqlExpn)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
            }
            // true means every row was sent without an exception. A failure reaches the caller as
            // an exception, never as false.
            return true;
        }

        /// <summary>
        /// Updates common application settings data
        /// </summary>
        /// <param name="settingsData"></param>
        public bool SaveSettings(DataSet settingsData)
        {
            // Saves the sections in this fixed order: default settings (table 0), risk profile
            // (1), goal recommendation (2), auto import (3), disclaimer (4), expiry details (5)
            // and the table at index 7. Table 6 is not read here. An exception in one section
            // stops all later sections.
            string strSql = "";
            string strSettID = "";
            // Holds the IFAID of the current default-settings row so it can be sent as @IFAID. The
            // later sections take their IFAID values from their own rows.
            int ifaid = 0;
            try
            {
                // Any table index that does not exist throws before anything is saved, so the
                // DataSet needs at least eight tables.
                DataTable settingData = settingsData.Tables[0];
                DataTable dtRiskProfile = settingsData.Tables[1];
                DataTable dtGoalReco = settingsData.Tables[2];
                DataTable dtAutoImport = settingsData.Tables[3];
                DataTable dtWMDisclaimerSettings = settingsData.Tables[4];
                DataTable dtExpirySettings = settingsData.Tables[5];
                // Table 6 (ARNExpiryGet in GetDefaultSettings) is not read. The expiry rows saved
                // further down come from table 5.
                DataTable dtSelfAUMRec = settingsData.Tables[7];
                //Save default setting
                foreach (DataRow drSetting in settingData.Rows)
                {

                    // IFAID is converted before the SettID check. A DBNull IFAID throws
                    // InvalidCastException before any parameter for this row is built.
                    ifaid = System.Convert.ToInt32(drSetting["IFAID"]);
                    if (System.Convert.ToString((drSetting["SettID"])) == null || System.Convert.ToString((drSetting["SettID"])) == "")
                        strSettID = "0";
                    else
                        strSettID = System.Convert.ToString((drSetting["SettID"]));

                    // Same procedure as the DataTable overload, but with a fifth @IFAID argument
                    // taken from the row.
                    strSql = "EXECUTE " + DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spApplicationSettingsSave @SettID,@SettMastID,@SettValue,@UserID,@IFAID";
                    IDbDataParameter[] prmSetting = new IDbDataParameter[5];
                    prmSetting[0] = new SqlParameter("@SettID", System.Data.SqlDbType.Int);
                    prmSetting[1] = new SqlParameter("@SettMastID", System.Data.SqlDbType.Int);
                    prmSetting[2] = new SqlParameter("@SettValue", System.Data.SqlDbType.VarChar);
                    prmSetting[3] = new SqlParameter("@UserID", System.Data.SqlDbType.Int);
                    prmSetting[4] = new SqlParameter("@IFAID", System.Data.SqlDbType.Int);
                    prmSetting[0].Value = System.Convert.ToInt32(strSettID);
                    prmSetting[1].Value = System.Convert.ToInt32(drSetting["SettMastID"]);
                    prmSetting[2].Value = System.Convert.ToString(drSetting["SettValue"]);
                    prmSetting[3].Value = System.Convert.ToInt32((drSetting["UserID"]));
                    prmSetting[4].Value = ifaid;
                    dataLibrary.ExecuteNonQuery(CommandType.Text, strSql, prmSetting);
                }
                //Save Risk Profile Settings
                IDbDataParameter[] prmPram = null;
                // Builds the parameter array once and reuses it for every risk-profile row. Only
                // each parameter's Value changes from row to row, so each row must have all eight
                // columns or the indexer throws.
                prmPram = new IDbDataParameter[8];
                prmPram[0] = new SqlParameter("@ProfId", System.Data.SqlDbType.Int);
                prmPram[1] = new SqlParameter("@ProfMastId", System.Data.SqlDbType.Int);
                prmPram[2] = new SqlParameter("@Type", System.Data.SqlDbType.VarChar, 50);
                prmPram[3] = new SqlParameter("@Conservative", System.Data.SqlDbType.Decimal);
                prmPram[4] = new SqlParameter("@Moderate", System.Data.SqlDbType.Decimal);
                prmPram[5] = new SqlParameter("@Aggresive", System.Data.SqlDbType.Decimal);
                prmPram[6] = new SqlParameter("@VeryAggresive", System.Data.SqlDbType.Decimal);
                prmPram[7] = new SqlParameter("@UserID", System.Data.SqlDbType.Int);

                strSql = DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spApplicationSettingsRiskProfileSave ";
                foreach (DataRow drRiskProfile in dtRiskProfile.Rows)
                {
                    // Raw column objects are passed without conversion, so a DBNull reaches the
                    // procedure as SQL NULL. The default-settings loop above converts each value
                    // and throws instead.
                    prmPram[0].Value = drRiskProfile["ProfID"];
                    prmPram[1].Value = drRiskProfile["ProfMastID"];
                    prmPram[2].Value = drRiskProfile["Type"];
                    prmPram[3].Value = drRiskProfile["Conservative"];
                    prmPram[4].Value = drRiskProfile["Moderate"];
                    prmPram[5].Value = drRiskProfile["Aggresive"];
                    prmPram[6].Value = drRiskProfile["VeryAggresive"];
                    prmPram[7].Value = drRiskProfile["UserID"];

                    dataLibrary.ExecuteNonQuery(CommandType.StoredProcedure, strSql, prmPram);

                }

                prmPram = null;
                // New array for the goal rows. Here Conservative through VeryAggresive are
                // VarChar(50), while the risk-profile parameters use Decimal for the same names.
                prmPram = new IDbDataParameter[11];
                prmPram[0] = new SqlParameter("@GoalRecoId", System.Data.SqlDbType.Int);
                prmPram[1] = new SqlParameter("@GoalMastId", System.Data.SqlDbType.Int);
                prmPram[2] = new SqlParameter("@Type", System.Data.SqlDbType.VarChar, 50);
                prmPram[3] = new SqlParameter("@PerfBasis", System.Data.SqlDbType.VarChar, 50);
                prmPram[4] = new SqlParameter("@Conservative", System.Data.SqlDbType.VarChar, 50);
                prmPram[5] = new SqlParameter("@Moderate", System.Data.SqlDbType.VarChar, 50);
                prmPram[6] = new SqlParameter("@Aggresive", System.Data.SqlDbType.VarChar, 50);
                prmPram[7] = new SqlParameter("@VeryAggresive", System.Data.SqlDbType.VarChar, 50);
                prmPram[8] = new SqlParameter("@GoalFromYears", System.Data.SqlDbType.Int);
                prmPram[9] = new SqlParameter("@GoalToYears", System.Data.SqlDbType.Int);
                prmPram[10] = new SqlParameter("@UserID", System.Data.SqlDbType.Int);

                //Save Goal Recomendation setting
                strSql = DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spApplicationSettingsGoalRecomSave ";
                foreach (DataRow drGoalReco in dtGoalReco.Rows)
                {
                    prmPram[0].Value = drGoalReco["GoalRecoID"];
                    prmPram[1].Value = drGoalReco["GoalMastID"];
                    // The row's FundType column feeds the @Type parameter. Every other column
                    // matches its parameter name.
                    prmPram[2].Value = drGoalReco["FundType"];
                    prmPram[3].Value = drGoalReco["PerfBasis"];
                    prmPram[4].Value = drGoalReco["Conservative"];
                    prmPram[5].Value = drGoalReco["Moderate"];
                    prmPram[6].Value = drGoalReco["Aggresive"];
                    prmPram[7].Value = drGoalReco["VeryAggresive"];
                    prmPram[8].Value = drGoalReco["GoalFromYears"];
                    prmPram[9].Value = drGoalReco["GoalToYears"];
                    prmPram[10].Value = drGoalReco["UserID"];

                    dataLibrary.ExecuteNonQuery(CommandType.StoredProcedure, strSql, prmPram);
                }


                // This procedure uses the fixed database name WMAdmin instead of CommonDBName, so
                // it does not follow dataLibrary.DBInUse.
                strSql = "WMAdmin." + DBSettings.DBObjectOwner + ".spApplicationSettingsAutoImportSave ";
                //Save Email setting
                prmPram = null;
                // The 52 slots are laid out as follows: IFAID at 0, the email id at 1, four groups
                // of ten password values at 2–41 (each group is the unsuffixed name, then 2 to
                // 10), nine bit flags at 42–50, and UserID at 51. Each index in the loop below
                // must point to the same column as the index here.
                prmPram = new IDbDataParameter[52];
                prmPram[0] = new SqlParameter("@IFAID", System.Data.SqlDbType.Int);
                prmPram[1] = new SqlParameter("@AutoImpEmailID", System.Data.SqlDbType.VarChar, 300);
                prmPram[2] = new SqlParameter("@CamsAutoImpoPassword", System.Data.SqlDbType.VarChar, 300);
                prmPram[3] = new SqlParameter("@CamsAutoImpoPassword2", System.Data.SqlDbType.VarChar, 300);
                prmPram[4] = new SqlParameter("@CamsAutoImpoPassword3", System.Data.SqlDbType.VarChar, 300);
                prmPram[5] = new SqlParameter("@CamsAutoImpoPassword4", System.Data.SqlDbType.VarChar, 300);
                prmPram[6] = new SqlParameter("@CamsAutoImpoPassword5", System.Data.SqlDbType.VarChar, 300);
                prmPram[7] = new SqlParameter("@CamsAutoImpoPassword6", System.Data.SqlDbType.VarChar, 300);
                prmPram[8] = new SqlParameter("@CamsAutoImpoPassword7", System.Data.SqlDbType.VarChar, 300);
                prmPram[9] = new SqlParameter("@CamsAutoImpoPassword8", System.Data.SqlDbType.VarChar, 300);
                prmPram[10] = new SqlParameter("@CamsAutoImpoPassword9", System.Data.SqlDbType.VarChar, 300);
                prmPram[11] = new SqlParameter("@CamsAutoImpoPassword10", System.Data.SqlDbType.VarChar, 300);
                prmPram[12] = new SqlParameter("@KarvAutoImpoPassword", System.Data.SqlDbType.VarChar, 300);
                prmPram[13] = new SqlParameter("@KarvAutoImpoPassword2", System.Data.SqlDbType.VarChar, 300);
                prmPram[14] = new SqlParameter("@KarvAutoImpoPassword3", System.Data.SqlDbType.VarChar, 300);
                prmPram[15] = new SqlParameter("@KarvAutoImpoPassword4", System.Data.SqlDbType.VarChar, 300);
                prmPram[16] = new SqlParameter("@KarvAutoImpoPassword5", System.Data.SqlDbType.VarChar, 300);
                prmPram[17] = new SqlParameter("@KarvAutoImpoPassword6", System.Data.SqlDbType.VarChar, 300);
                prmPram[18] = new SqlParameter("@KarvAutoImpoPassword7", System.Data.SqlDbType.VarChar, 300);
                prmPram[19] = new SqlParameter("@KarvAutoImpoPassword8", System.Data.SqlDbType.VarChar, 300);
                prmPram[20] = new SqlParameter("@KarvAutoImpoPassword9", System.Data.SqlDbType.VarChar, 300);
                prmPram[21] = new SqlParameter("@KarvAutoImpoPassword10", System.Data.SqlDbType.VarChar, 300);
                prmPram[22] = new SqlParameter("@SundAutoImpoPassword", System.Data.SqlDbType.VarChar, 300);
                prmPram[23] = new SqlParameter("@SundAutoImpoPassword2", System.Data.SqlDbType.VarChar, 300);
                prmPram[24] = new SqlParameter("@SundAutoImpoPassword3", System.Data.SqlDbType.VarChar, 300);
                prmPram[25] = new SqlParameter("@SundAutoImpoPassword4", System.Data.SqlDbType.VarChar, 300);
                prmPram[26] = new SqlParameter("@SundAutoImpoPassword5", System.Data.SqlDbType.VarChar, 300);
                prmPram[27] = new SqlParameter("@SundAutoImpoPassword6", System.Data.SqlDbType.VarChar, 300);
                prmPram[28] = new SqlParameter("@SundAutoImpoPassword7", System.Data.SqlDbType.VarChar, 300);
                prmPram[29] = new SqlParameter("@SundAutoImpoPassword8", System.Data.SqlDbType.VarChar, 300);
                prmPram[30] = new SqlParameter("@SundAutoImpoPassword9", System.Data.SqlDbType.VarChar, 300);
                prmPram[31] = new SqlParameter("@SundAutoImpoPassword10", System.Data.SqlDbType.VarChar, 300);
                prmPram[32] = new SqlParameter("@FranAutoImpoPassword", System.Data.SqlDbType.VarChar, 300);
                prmPram[33] = new SqlParameter("@FranAutoImpoPassword2", System.Data.SqlDbType.VarChar, 300);
                prmPram[34] = new SqlParameter("@FranAutoImpoPassword3", System.Data.SqlDbType.VarChar, 300);
                prmPram[35] = new SqlParameter("@FranAutoImpoPassword4", System.Data.SqlDbType.VarChar, 300);
                prmPram[36] = new SqlParameter("@FranAutoImpoPassword5", System.Data.SqlDbType.VarChar, 300);
                prmPram[37] = new SqlParameter("@FranAutoImpoPassword6", System.Data.SqlDbType.VarChar, 300);
                prmPram[38] = new SqlParameter("@FranAutoImpoPassword7", System.Data.SqlDbType.VarChar, 300);
                prmPram[39] = new SqlParameter("@FranAutoImpoPassword8", System.Data.SqlDbType.VarChar, 300);
                prmPram[40] = new SqlParameter("@FranAutoImpoPassword9", System.Data.SqlDbType.VarChar, 300);
                prmPram[41] = new SqlParameter("@FranAutoImpoPassword10", System.Data.SqlDbType.VarChar, 300);
                prmPram[42] = new SqlParameter("@IsAutoCreaCust", System.Data.SqlDbType.Bit);
                prmPram[43] = new SqlParameter("@IsAutoCamsImport", System.Data.SqlDbType.Bit);
                prmPram[44] = new SqlParameter("@IsAutoKarvyImport", System.Data.SqlDbType.Bit);
                prmPram[45] = new SqlParameter("@IsAutoFrankImport", System.Data.SqlDbType.Bit);
                prmPram[46] = new SqlParameter("@IsAutoSundaramImport", System.Data.SqlDbType.Bit);
                prmPram[47] = new SqlParameter("@IsEnabledMF", System.Data.SqlDbType.Bit);
                prmPram[48] = new SqlParameter("@IsEnabledLI", System.Data.SqlDbType.Bit);
                prmPram[49] = new SqlParameter("@IsEnabledGI", System.Data.SqlDbType.Bit);
                prmPram[50] = new SqlParameter("@IsEnabledOTHI", System.Data.SqlDbType.Bit);
                prmPram[51] = new SqlParameter("@UserID", System.Data.SqlDbType.Int);

                //Save and insert Auto import setting
                foreach (DataRow drImportsettings in dtAutoImport.Rows)
                {
                    // Each column name is its parameter name without the @. All values are passed
                    // raw, so DBNull goes through as NULL.
                    prmPram[0].Value = drImportsettings["IFAID"];
                    prmPram[1].Value = drImportsettings["AutoImpEmailID"];
                    prmPram[2].Value = drImportsettings["CamsAutoImpoPassword"];
                    prmPram[3].Value = drImportsettings["CamsAutoImpoPassword2"];
                    prmPram[4].Value = drImportsettings["CamsAutoImpoPassword3"];
                    prmPram[5].Value = drImportsettings["CamsAutoImpoPassword4"];
                    prmPram[6].Value = drImportsettings["CamsAutoImpoPassword5"];
                    prmPram[7].Value = drImportsettings["CamsAutoImpoPassword6"];
                    prmPram[8].Value = drImportsettings["CamsAutoImpoPassword7"];
                    prmPram[9].Value = drImportsettings["CamsAutoImpoPassword8"];
                    prmPram[10].Value = drImportsettings["CamsAutoImpoPassword9"];
                    prmPram[11].Value = drImportsettings["CamsAutoImpoPassword10"];
                    prmPram[12].Value = drImportsettings["KarvAutoImpoPassword"];
                    prmPram[13].Value = drImportsettings["KarvAutoImpoPassword2"];
                    prmPram[14].Value = drImportsettings["KarvAutoImpoPassword3"];
                    prmPram[15].Value = drImportsettings["KarvAutoImpoPassword4"];
                    prmPram[16].Value = drImportsettings["KarvAutoImpoPassword5"];
                    prmPram[17].Value = drImportsettings["KarvAutoImpoPassword6"];
                    prmPram[18].Value = drImportsettings["KarvAutoImpoPassword7"];
                    prmPram[19].Value = drImportsettings["KarvAutoImpoPassword8"];
                    prmPram[20].Value = drImportsettings["KarvAutoImpoPassword9"];
                    prmPram[21].Value = drImportsettings["KarvAutoImpoPassword10"];
                    prmPram[22].Value = drImportsettings["SundAutoImpoPassword"];
                    prmPram[23].Value = drImportsettings["SundAutoImpoPassword2"];
                    prmPram[24].Value = drImportsettings["SundAutoImpoPassword3"];
                    prmPram[25].Value = drImportsettings["SundAutoImpoPassword4"];
                    prmPram[26].Value = drImportsettings["SundAutoImpoPassword5"];
                    prmPram[27].Value = drImportsettings["SundAutoImpoPassword6"];
                    prmPram[28].Value = drImportsettings["SundAutoImpoPassword7"];
                    prmPram[29].Value = drImportsettings["SundAutoImpoPassword8"];
                    prmPram[30].Value = drImportsettings["SundAutoImpoPassword9"];
                    prmPram[31].Value = drImportsettings["SundAutoImpoPassword10"];
                    prmPram[32].Value = drImportsettings["FranAutoImpoPassword"];
                    prmPram[33].Value = drImportsettings["FranAutoImpoPassword2"];
                    prmPram[34].Value = drImportsettings["FranAutoImpoPassword3"];
                    prmPram[35].Value = drImportsettings["FranAutoImpoPassword4"];
                    prmPram[36].Value = drImportsettings["FranAutoImpoPassword5"];
                    prmPram[37].Value = drImportsettings["FranAutoImpoPassword6"];
                    prmPram[38].Value = drImportsettings["FranAutoImpoPassword7"];
                    prmPram[39].Value = drImportsettings["FranAutoImpoPassword8"];
                    prmPram[40].Value = drImportsettings["FranAutoImpoPassword9"];
                    prmPram[41].Value = drImportsettings["FranAutoImpoPassword10"];
                    prmPram[42].Value = drImportsettings["IsAutoCreaCust"];
                    prmPram[43].Value = drImportsettings["IsAutoCamsImport"];
                    prmPram[44].Value = drImportsettings["IsAutoKarvyImport"];
                    prmPram[45].Value = drImportsettings["IsAutoFrankImport"];
                    prmPram[46].Value = drImportsettings["IsAutoSundaramImport"];
                    prmPram[47].Value = drImportsettings["IsEnabledMF"];
                    prmPram[48].Value = drImportsettings["IsEnabledLI"];
                    prmPram[49].Value = drImportsettings["IsEnabledGI"];
                    prmPram[50].Value = drImportsettings["IsEnabledOTHI"];
                    prmPram[51].Value = drImportsettings["UserID"];

                    dataLibrary.ExecuteNonQuery(CommandType.StoredProcedure, strSql, prmPram);

                }

                //Save WM Disclaimer Settings
                strSql = DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spApplicationSettingsWMDisclaimer ";
                // Disclaimer rows send only a type (VarChar(4)) and a Text body. No user id is
                // passed to this procedure.
                prmPram = null;
                prmPram = new IDbDataParameter[2];
                prmPram[0] = new SqlParameter("@DiscType", System.Data.SqlDbType.VarChar, 4);
                prmPram[1] = new SqlParameter("@Disc", System.Data.SqlDbType.Text);
                foreach (DataRow drDisclaimer in dtWMDisclaimerSettings.Rows)
                {
                    prmPram[0].Value = drDisclaimer["DiscType"];
                    prmPram[1].Value = drDisclaimer["Disc"];
                    dataLibrary.ExecuteNonQuery(CommandType.StoredProcedure, strSql, prmPram);
                }

                // Takes its rows from table index 5, the table GetDefaultSettings names ARNExpiry.
                strSql = DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner +
                       ".spInsertUpdateDataSubExpDetail ";
                prmPram = null;
                prmPram = new IDbDataParameter[13];

                prmPram[0] = new SqlParameter("@DistID", System.Data.SqlDbType.Int);
                prmPram[1] = new SqlParameter("@ExpiDateCAMS", System.Data.SqlDbType.SmallDateTime);
                prmPram[2] = new SqlParameter("@UserID", System.Data.SqlDbType.Int);
                prmPram[3] = new SqlParameter("@CamsID", System.Data.SqlDbType.VarChar, 250);
                prmPram[4] = new SqlParameter("@KarvID", System.Data.SqlDbType.VarChar, 250);
                prmPram[5] = new SqlParameter("@KarvPass", System.Data.SqlDbType.VarChar, 250);
                prmPram[6] = new SqlParameter("@SundID", System.Data.SqlDbType.VarChar, 250);
                prmPram[7] = new SqlParameter("@SundPass", System.Data.SqlDbType.VarChar, 250);
                prmPram[8] = new SqlParameter("@FranID", System.Data.SqlDbType.VarChar, 250);
                prmPram[9] = new SqlParameter("@FranPass", System.Data.SqlDbType.VarChar, 250);
                prmPram[10] = new SqlParameter("@FranUserID", System.Data.SqlDbType.VarChar, 250);
                prmPram[11] = new SqlParameter("@FrankUserPass", System.Data.SqlDbType.VarChar, 250);
                prmPram[12] = new SqlParameter("@IsCorporat", System.Data.SqlDbType.Bit);
                foreach (DataRow drExpirySettings in dtExpirySettings.Rows)
                {
                    prmPram[0].Value = drExpirySettings["DistID"];
                    prmPram[1].Value = drExpirySettings["ExpiDateCAMS"];
                    // The CreaBy column feeds @UserID. That is the only mismatch besides
                    // FranUserPassword, which feeds @FrankUserPass.
                    prmPram[2].Value = drExpirySettings["CreaBy"];
                    prmPram[3].Value = drExpirySettings["CamsID"];
                    prmPram[4].Value = drExpirySettings["KarvID"];
                    prmPram[5].Value = drExpirySettings["KarvPass"];
                    prmPram[6].Value = drExpirySettings["SundID"];
                    prmPram[7].Value = drExpirySettings["SundPass"];
                    prmPram[8].Value = drExpirySettings["FranID"];
                    prmPram[9].Value = drExpirySettings["FranPass"];
                    prmPram[10].Value = drExpirySettings["FranUserID"];
                    prmPram[11].Value = drExpirySettings["FranUserPassword"];
                    prmPram[12].Value = drExpirySettings["IsCorporat"];
                    dataLibrary.ExecuteNonQuery(CommandType.StoredProcedure, strSql, prmPram);
                }

                strSql = DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner +
                       ".spApplicationSettingsSelfAUMRec";
                prmPram = null;
                prmPram = new IDbDataParameter[2];

                // Two integer parameters, IFAID and OTP, are reused for each row of table 7.
                prmPram[0] = new SqlParameter("@IFAID", System.Data.SqlDbType.Int);
                prmPram[1] = new SqlParameter("@OTP", System.Data.SqlDbType.Int);
                // The rows for spApplicationSettingsSelfAUMRec come from table index 7, which
                // GetDefaultSettings names SelfAUMRec.
                foreach (DataRow drSelfAUMRec in dtSelfAUMRec.Rows)
                {
                    prmPram[0].Value = drSelfAUMRec["IFAID"];
                    prmPram[1].Value = drSelfAUMRec["OTP"];
                    dataLibrary.ExecuteNonQuery(CommandType.StoredProcedure, strSql, prmPram);
                }
            }
            catch (SqlException sqlExpn)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
            }
            // Reached only after all the sections have finished. Empty tables just skip their
            // section.
            return true;
        }
        /// <summary>
        /// Returns intimation template data
        /// </summary>
        /// <param name="IntiTempID"></param>
        /// <param name="reset"></param>
        public DataTable GetIntimationData(int IntiTempID, bool reset)
        {
            // Inlines both arguments. reset.ToString() gives "True" or "False", so IntiTempID 5
            // with reset true yields "EXECUTE <db>.<owner>.spIntiTemplateGet 5,True".
            string strSql = "";
            DataTable dtSettings = null;
            try
            {
                strSql = "EXECUTE " + DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + 
                    ".spIntiTemplateGet " + IntiTempID + ","+reset.ToString();
                // The result is returned as GetDataTable gives it, with no extra checks.
                dtSettings = dataLibrary.GetDataTable(strSql);
            }
            catch (SqlException sqlExpn)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
            }
            return dtSettings;
        }
    }
}
