/*
 * Reads and writes intimation templates and scheduled intimation settings by building EXECUTE
 * statements as text and running them through a shared DataLib. Each statement names its stored
 * procedure with the common database name for dataLibrary.DBInUse and the configured object owner,
 * then adds the arguments. Numbers are converted and appended directly, while text goes inside
 * single quotes after SqlLiteral.Quote doubles any quotes it contains. Get methods return the
 * procedure's result as a DataTable or DataSet. Save methods run one statement per row and return
 * true once every statement has run, passing any exception up unchanged. ScheduledIntimations
 * saves can first delete a group's existing rows, so the saved rows replace them.
 */
using System;
using Bralerio.AppServices.DataAccess.IDAL.VMGold;
using Bralerio.Shared.DataAccess;
using System.Data;
using System.Data.SqlClient;
using Bralerio.Shared.VMGold;

namespace Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold
{
    /// <summary>
    /// Helper for embedding values as SQL string literals
    /// </summary>
    internal static class SqlLiteral
    {
        /// <summary>
        /// Converts a value to text with single quotes doubled
        /// </summary>
        public static string Quote(object value)
        {
            // Convert.ToString turns null or DBNull into empty text, which becomes '' in SQL. Each
            // ' is doubled, so it's becomes it''s and stays one literal once the caller wraps it
            // in quotes.
            return Convert.ToString(value).Replace("'", "''");
        }
    }

    /// <summary>
    /// Class for Intimations Templates Data Access layer object
    /// </summary>
    public class IntimationTemplates:IConfigurationSettingsDAL
    {
        #region local variables
        
        /// <summary>
        /// Data access helper supplied by the constructor. Every method uses it both for DBInUse
        /// and for running statements, so it must be set before any call.
        /// </summary>
        private DataLib dataLibrary = null;
        
        #endregion
        /// <summary>
        /// Contructor for accepting DataLib
        /// </summary>
        public IntimationTemplates(DataLib dataLib)
        {
            dataLibrary = dataLib;
        }
        /// <summary>
        /// function for getting settings data
        /// </summary>
        public DataTable GetSettings(int userID,int appID)
        {
            string commandText="";
            DataTable settingData = null;
            try
            {
                // Only appID is passed to spIntiTemplateGet, and userID is not sent. With appID 3
                // the text ends in .spIntiTemplateGet 3.
                commandText = "EXECUTE " + DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spIntiTemplateGet " + appID + "";
                settingData = dataLibrary.GetDataTable(commandText);
            }
            catch (SqlException)
            {
                // Rethrown unchanged, so the caller sees the original SQL error and its stack.
                throw;
            }
            catch
            {
                throw;
            }
            return settingData;
        }
        /// <summary>
        ///  Function for saving Settings Data
        /// </summary>
        public bool SaveSettings(DataTable settingData)
        {
            string commandText="";
            try
            {
                // One save statement runs per row, in row order. An empty table runs nothing and
                // still returns true.
                foreach (DataRow setting in settingData.Rows)
                {
                    // Id columns go through Convert.ToInt32, so a DBNull or non-numeric id throws
                    // before this row's statement is sent. The four text columns are quoted. The
                    // argument order must match the procedure's parameters.
                    commandText = "EXECUTE " + DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spIntiTemplateSave " + Convert.ToInt32(setting["IntiMessDetaID"]) + "," + Convert.ToInt32(setting["IntiTypeMastID"]) + "," + Convert.ToInt32(setting["IntiTypeDetaID"]) + ",'" + SqlLiteral.Quote(setting["MailSubj"]) + "','" + SqlLiteral.Quote(setting["MailBody"]) + "','" + SqlLiteral.Quote(setting["SMSText"]) + "','" + SqlLiteral.Quote(setting["NotiText"]) + "'," + Convert.ToInt32(setting["ModiBy"]) + "";
                    dataLibrary.ExecuteNonQuery(CommandType.Text, commandText);
                }
            }
            catch (SqlException)
            {
                throw;
            }
            catch
            {
                throw;
            }
            return true;
        }
        /// <summary>
        /// Function for Getting Messge Data
        /// </summary>
        public DataTable GetIntimationData(int IntiTempID,bool reset)
        {
            string commandText="";
            DataTable MessData = null;
            try
            {
                // Calls the same procedure as GetSettings but with a second argument.
                // reset.ToString() appends True or False, so id 7 with reset gives
                // .spIntiTemplateGet 7,True.
                commandText = "EXECUTE " + DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spIntiTemplateGet " + IntiTempID + "," + reset.ToString() + "";
                MessData = dataLibrary.GetDataTable(commandText);
            }
            catch (SqlException)
            {
                throw;
            }
            catch
            {
                throw;
            }
            return MessData;
        }
    }
    /// <summary>
    /// Class for Schedule Intimations Data Access layer object
    /// </summary>
    public class ScheduledIntimations : IConfigurationSettingsDAL, IConfigurationSettingsDALExtended
    {
        #region local variables

        /// <summary>
        /// Data access helper supplied by the constructor and used by every method here, so it must
        /// be set before any call.
        /// </summary>
        private DataLib dataLibrary = null;

        #endregion
        /// <summary>
        /// Contructor for accepting DataLib
        /// </summary>
        public ScheduledIntimations(DataLib dataLib)
        {
            dataLibrary = dataLib;
        }
        /// <summary>
        /// function for getting settings data for the manager 
        /// </summary>
        public DataTable GetSettings(int grouID,int appID)
        {
            string commandText="";
            DataTable settingData = null;
            try
            {
                // Only grouID is sent, and appID is not used.
                commandText = "EXECUTE " + DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spScheduledIntimationsGet " + grouID + "";
                settingData = dataLibrary.GetDataTable(commandText);
            }
            catch (SqlException)
            {
                throw;
            }
            catch
            {
                throw;
            }
            return settingData;
        }
        /// <summary>
        ///  Function for saving Settings Data
        /// </summary>
        public bool SaveSettings(DataTable settingData)
        {
            string commandText="";
            string strExec="";
            string scheID="";
            try
            {
                // IsCopied and GrouID are read from the first row only, and that row stands for
                // the whole table. An empty table skips the delete.
                if (settingData.Rows.Count > 0)
                {
                    if (Convert.ToString(settingData.Rows[0]["IsCopied"]) == "1")
                    {
                        // When IsCopied is 1, the group's existing schedules are deleted before
                        // the loop saves every row, so the table replaces them. The delete has to
                        // come first, or it would remove the rows just saved.
                        strExec = "EXECUTE " + DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spScheduledIntimationsDelete '" + SqlLiteral.Quote(settingData.Rows[0]["GrouID"]) + "'";
                        dataLibrary.ExecuteNonQuery(CommandType.Text, strExec);
                    }
                }
                foreach (DataRow setting in settingData.Rows)
                {
                    // A DBNull or empty ScheIntiID converts to empty text and is sent as '0'. Any
                    // other value is sent as quoted text.
                    if (setting["ScheIntiID"] == null || Convert.ToString(setting["ScheIntiID"]) == "")
                        scheID = "0";
                    else
                        scheID = Convert.ToString(setting["ScheIntiID"]);

                    // Email, SMS and Notifications go through Convert.ToInt16, so true and false
                    // columns become 1 and 0. The remaining flags and ids go through
                    // Convert.ToInt32, and a DBNull in any of them throws.
                    commandText = "EXECUTE " + DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spScheduledIntimationsSave '" + SqlLiteral.Quote(scheID) + "'," + Convert.ToInt32(setting["GrouID"]) + "," + Convert.ToInt32(setting["IntiTypeDetaID"]) + ",'" + SqlLiteral.Quote(setting["SendValue"]) + "'," + Convert.ToInt16(setting["Email"]) + "," + Convert.ToInt16(setting["SMS"]) + "," + Convert.ToInt16(setting["Notifications"]) + "," + Convert.ToInt32(setting["ModiBy"]) + "," + Convert.ToInt32(setting["Selected"]) + "," + Convert.ToInt32(setting["EmaiServType"]) + "," + Convert.ToInt32(setting["IncludeECS"]) + "," + Convert.ToInt32(setting["IncludeMonthly"]) + ",'" + SqlLiteral.Quote(setting["SenderEmailID"]) + "'";
                    dataLibrary.ExecuteNonQuery(CommandType.Text, commandText);                    
                }
            }
            catch (SqlException)
            {
                throw;
            }
            catch
            {
                throw;
            }
            return true;
        }
        /// <summary>
        /// Function for Getting Messge Data
        /// </summary>
        public DataTable GetIntimationData(int IntiTempID,bool reset)
        {
            string commandText="";
            DataTable MessData = null;
            try
            {
                // Builds the same statement as IntimationTemplates.GetIntimationData, for example
                // .spIntiTemplateGet 7,False.
                commandText = "EXECUTE " + DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spIntiTemplateGet " + IntiTempID + "," + reset.ToString() + "";
                MessData = dataLibrary.GetDataTable(commandText);
            }
            catch (SqlException)
            {
                throw;
            }
            catch
            {
                throw;
            }
            return MessData;
        }
        /// <summary>
        /// function for getting settings data for the manager 
        /// </summary>
        public DataSet GetDefaultSettings(int grouID, int appID,int ifaid)
        {
            string commandText = "";
            DataSet settingData = null;
            try
            {
                // Uses the same procedure as GetSettings with only grouID, and appID and ifaid are
                // not sent. Reading it as a DataSet keeps every result set the procedure returns.
                commandText = "EXECUTE " + DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spScheduledIntimationsGet " + grouID + "";
                settingData = dataLibrary.ExecuteDataset(CommandType.Text,commandText);
                // The procedure must return at least two result sets, or Tables[1] throws.
                // SaveSettings(DataSet) reads the tables by position, not by these names.
                settingData.Tables[0].TableName = "IntimationData";
                settingData.Tables[1].TableName = "InimationReportOptions";
            }
            catch (SqlException)
            {
                throw;
            }
            catch
            {
                throw;
            }
            return settingData;
        }
        /// <summary>
        ///  Function for saving Settings Data
        /// </summary>
        public bool SaveSettings(DataSet settingsData)
        {
            string commandText = "";
            string strExec = "";
            string scheID = "";
            int iModiBy = 0;
            DataTable IntimationTable = null;
            DataTable IntimationReportOptions = null;            
            try
            {
                // Expects the layout from GetDefaultSettings, with intimation rows first and
                // report options second. A DataSet with fewer than two tables throws here.
                IntimationTable = settingsData.Tables[0];
                IntimationReportOptions = settingsData.Tables[1];
                if (IntimationTable.Rows.Count > 0)
                {
                    if (Convert.ToString(IntimationTable.Rows[0]["IsCopied"]) == "1")
                    {
                        strExec = "EXECUTE " + DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spScheduledIntimationsDelete '" + SqlLiteral.Quote(IntimationTable.Rows[0]["GrouID"]) + "'";
                        dataLibrary.ExecuteNonQuery(CommandType.Text, strExec);
                    }
                    // ModiBy from the first intimation row is kept for the report option saves.
                    // With no intimation rows it stays 0.
                    iModiBy = Convert.ToInt32(IntimationTable.Rows[0]["ModiBy"]);
                }
                foreach (DataRow setting in IntimationTable.Rows)
                {
                    if (setting["ScheIntiID"] == null || Convert.ToString(setting["ScheIntiID"]) == "")
                        scheID = "0";
                    else
                        scheID = Convert.ToString(setting["ScheIntiID"]);

                   // Same arguments as the DataTable overload, plus IncludePoliWise as a final
                   // quoted argument.
                   commandText = "EXECUTE " + DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spScheduledIntimationsSave '" + SqlLiteral.Quote(scheID) + "'," + Convert.ToInt32(setting["GrouID"]) + "," + Convert.ToInt32(setting["IntiTypeDetaID"]) + ",'" + SqlLiteral.Quote(setting["SendValue"]) + "'," + Convert.ToInt16(setting["Email"]) + "," + Convert.ToInt16(setting["SMS"]) + "," + Convert.ToInt16(setting["Notifications"]) + "," + Convert.ToInt32(setting["ModiBy"]) + "," + Convert.ToInt32(setting["Selected"]) + "," + Convert.ToInt32(setting["EmaiServType"]) + "," + Convert.ToInt32(setting["IncludeECS"]) + "," + Convert.ToInt32(setting["IncludeMonthly"]) + ",'" + SqlLiteral.Quote(setting["SenderEmailID"]) + "','" + SqlLiteral.Quote(setting["IncludePoliWise"]) + "'";
                    dataLibrary.ExecuteNonQuery(CommandType.Text, commandText); 
                }
                #region "Report Options Insert"
                if (IntimationReportOptions.Rows.Count > 0)
                {
                    // All report options for the group of the first option row are deleted before
                    // any are written. Only the options saved below remain, and an empty options
                    // table leaves existing options untouched.
                    strExec = "EXECUTE " + DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spScheduledIntimationsRepoOptionDelete '" + SqlLiteral.Quote(IntimationReportOptions.Rows[0]["GrouID"]) + "'";
                    dataLibrary.ExecuteNonQuery(CommandType.Text, strExec);

                    // Select("IsValid=1") filters the rows in memory. Among those, only rows whose
                    // OptiValue converts to true are saved, so an option switched off simply stays
                    // deleted. A DBNull OptiValue throws in Convert.ToBoolean.
                    foreach (DataRow drRepoOpti in IntimationReportOptions.Select("IsValid=1"))
                    {
                        if (Convert.ToBoolean(drRepoOpti["OptiValue"]))
                        {
                            // Every option is saved with iModiBy from the intimation table, not a
                            // ModiBy of its own. RepoOptiID goes through Convert.ToInt16, so
                            // values outside that range throw.
                            commandText = "EXECUTE " + DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spScheduledIntimationsRepoOptionsSave " + Convert.ToInt32(drRepoOpti["GrouID"]) + "," + Convert.ToInt32(drRepoOpti["IntiTypeDetaID"]) + "," + Convert.ToInt16(drRepoOpti["RepoOptiID"]) + "," + iModiBy + ",'" + SqlLiteral.Quote(drRepoOpti["RepoValue"]) + "'";
                            dataLibrary.ExecuteNonQuery(CommandType.Text, commandText);
                        }
                    }
                }
                #endregion
            }
            catch (SqlException)
            {
                throw;
            }
            catch
            {
                throw;
            }
            // Reached only when every statement ran without an exception. A failure leaves the
            // method through the rethrow, never as false.
            return true;
        }
    }
}
