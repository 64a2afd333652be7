/*
 * Reads and saves greeting images and a greeting header/footer through a shared DataLib. GetData
 * chooses between a default-greetings procedure in the fixed VMGSYS database and the
 * common-database greetings procedure, then wraps the single result table in a new DataSet.
 * SaveData expects an image table at index 0 and a header/footer table at index 1. It saves or
 * deletes each image row depending on RowStatus, then saves the header/footer from the first row
 * of the second table. GetGreeHFData reads the header/footer back.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Bralerio.AppServices.DataAccess.IDAL.VMGold;
using Bralerio.Shared;
using Bralerio.Shared.CommonLibrary;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold;

namespace Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold
{
    public class Greetings : IGreetingsDAL
    {
        /// <summary>
        /// Set by the constructor and used by every method for the database name and for running
        /// commands.
        /// </summary>
        private DataLib dataLibrary = null;
        public Greetings(DataLib dataLib)
        {
            dataLibrary = dataLib;
        }

        /// <summary>
        /// Gets the Greetings data
        /// </summary>
        /// <param name="param">Parameters</param>
        public DataSet GetData(DBParameters param)
        {
            string strSql = "";
            DataSet dsRetData = null;
            DataTable dtGreetings = null;
            int typeID = 0;
            int subTypeID = 0;
            try
            {
                // Only a value whose string form is exactly "1" chooses the default greetings. For
                // example, the integer 1 matches, while null, "true" or "01" fall through to
                // spGreetingsGet.
                if(Convert.ToString(param.Item("DefaultGreetings").Value)=="1")
                {
                    // Convert.ToInt16 limits TypeID and SubTypeID to -32768..32767 and throws
                    // OverflowException outside that range, even though the locals are int.
                    typeID = Convert.ToInt16(param.Item("TypeID").Value);
                    subTypeID = Convert.ToInt16(param.Item("SubTypeID").Value);
                    // VMGSYS is fixed here, so this branch ignores dataLibrary.DBInUse.
                    strSql = "EXECUTE VMGSYS."+ DBSettings.DBObjectOwner + ".spGreetingsDefaultGet "+typeID+","+subTypeID;
                }
                else
                {
                    strSql = "EXECUTE " + DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + 
                        DBSettings.DBObjectOwner + ".spGreetingsGet ";
                }
                dtGreetings = dataLibrary.GetDataTable(strSql);
                dsRetData = new DataSet();

                // DataTableCollection.Add throws ArgumentException if the table already belongs to
                // another DataSet. This line therefore depends on GetDataTable returning a table
                // that belongs to no DataSet.
                dsRetData.Tables.Add(dtGreetings);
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
            return dsRetData;

        }

        /// <summary>
        /// Saves the Greetings
        /// </summary>
        /// <param name="dsConfigData">Greetings table</param>
        public bool SaveData(DataSet dsConfigData)
        {
            string strSql = "";
            string strGreeSettID = "";
            DataTable dtGreeImage = null;
            DataTable dtGreeHF = null;
            IDbDataParameter[] prmParam = null;
            bool result = false;
            try
            {
                // A DataSet with fewer than two tables throws here, before anything is saved.
                dtGreeImage = dsConfigData.Tables[0];
                dtGreeHF = dsConfigData.Tables[1];
                if (dtGreeImage.Rows.Count > 0)
                {
                    foreach (DataRow drGreeSett in dtGreeImage.Rows)
                    {
                        // A DBNull GreeSettID converts to "", so the row is sent with id 0. A
                        // missing id therefore goes to spGreetingsSave, or to spGreetingsDelete
                        // with id 0.
                        if (drGreeSett["GreeSettID"] == null || System.Convert.ToString((drGreeSett["GreeSettID"])) == "")
                            strGreeSettID = "0";
                        else
                            strGreeSettID = System.Convert.ToString((drGreeSett["GreeSettID"]));

                        // RowStatus "3" routes the row to the delete procedure. Every other value,
                        // including empty, routes it to spGreetingsSave.
                        if (System.Convert.ToString(drGreeSett["RowStatus"]) != "3")
                        {
                            strSql = "EXECUTE " + DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spGreetingsSave " +
                                "@GreeSettID,@GreeGallID,@FromAge,@ToAge,@Gender,@ImagePath,@UserID";
                            prmParam = new IDbDataParameter[7];
                            prmParam[0] = new SqlParameter("@GreeSettID", System.Data.SqlDbType.Int);
                            prmParam[1] = new SqlParameter("@GreeGallID", System.Data.SqlDbType.Int);
                            prmParam[2] = new SqlParameter("@FromAge", System.Data.SqlDbType.SmallInt);
                            prmParam[3] = new SqlParameter("@ToAge", System.Data.SqlDbType.SmallInt);
                            prmParam[4] = new SqlParameter("@Gender", System.Data.SqlDbType.VarChar);
                            prmParam[5] = new SqlParameter("@ImagePath", System.Data.SqlDbType.VarChar);
                            // @UserID is SmallInt here and filled with Convert.ToInt16, so a user
                            // id above 32767 throws OverflowException. The header/footer call
                            // sends UserID as Int.
                            prmParam[6] = new SqlParameter("@UserID", System.Data.SqlDbType.SmallInt);
                            prmParam[0].Value = System.Convert.ToInt32(strGreeSettID);
                            prmParam[1].Value = System.Convert.ToInt32((drGreeSett["GreeGallID"]));
                            prmParam[2].Value = System.Convert.ToInt16((drGreeSett["FromAge"]));
                            prmParam[3].Value = System.Convert.ToInt16((drGreeSett["ToAge"]));
                            prmParam[4].Value = System.Convert.ToString((drGreeSett["Gender"]));
                            prmParam[5].Value = System.Convert.ToString((drGreeSett["ImagePath"]));
                            prmParam[6].Value = System.Convert.ToInt16((drGreeSett["UserID"]));
                        }
                        else
                        {
                            strSql = "EXECUTE " + DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spGreetingsDelete @GreeSettID";
                            prmParam = new IDbDataParameter[1];
                            prmParam[0] = new SqlParameter("@GreeSettID", System.Data.SqlDbType.Int);
                            prmParam[0].Value = System.Convert.ToInt32(strGreeSettID);
                        }
                        // Both branches run as a text command with the parameter array built in
                        // their own branch, one call per row.
                        dataLibrary.ExecuteNonQuery(CommandType.Text, strSql, prmParam);
                    }
                }
                // Only the first header/footer row is sent. Any further rows are ignored.
                if (dtGreeHF.Rows.Count > 0)
                {
                    strSql = "EXECUTE " + DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spGreetingsHeaderFooter @GreeHeader,@GreeFooter,@UserID";
                    prmParam = new IDbDataParameter[3];
                    prmParam[0] = new SqlParameter("@GreeHeader", System.Data.SqlDbType.VarChar);
                    prmParam[1] = new SqlParameter("@GreeFooter", System.Data.SqlDbType.VarChar);
                    prmParam[2] = new SqlParameter("@UserID", System.Data.SqlDbType.Int);
                    prmParam[0].Value = System.Convert.ToString(dtGreeHF.Rows[0]["GreeHeader"]);
                    prmParam[1].Value = System.Convert.ToString(dtGreeHF.Rows[0]["GreeFooter"]);
                    // The user id comes from the first image row. With no image rows the header
                    // and footer are saved with no user id.
                    prmParam[2].Value = dtGreeImage.Rows.Count > 0 ? (object)System.Convert.ToInt32(dtGreeImage.Rows[0]["UserID"]) : DBNull.Value;
                    dataLibrary.ExecuteNonQuery(CommandType.Text, strSql, prmParam);


                }
                // Set only after both sections finish. If both tables are empty, nothing is sent
                // and the result is still true.
                result = true;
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
            return result;
        }

        /// <summary>
        /// Runs spGreetingsHeaderFooterGet in the common database with no arguments and returns the
        /// table from GetDataTable unchanged.
        /// </summary>
        public DataTable GetGreeHFData()
        {
            string strSql = "";
            DataTable dtGreeHF = null;
            try
            {
                strSql = "EXECUTE " + DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + 
                    DBSettings.DBObjectOwner + ".spGreetingsHeaderFooterGet ";
                dtGreeHF = dataLibrary.GetDataTable(strSql);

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
            return dtGreeHF;
        }
    }
}
