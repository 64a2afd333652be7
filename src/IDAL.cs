using System.Data;
using Bralerio.Shared.CommonLibrary;

namespace Bralerio.AppServices.DataAccess.IDAL.VMGold
{
    /// <summary>
    /// Reads and saves settings data of one kind
    /// </summary>
    public interface IConfigurationSettingsDAL
    {
        /// <summary>
        /// Returns settings data for the user and Application
        /// </summary>
        DataTable GetSettings(int userID, int appID);

        /// <summary>
        /// Saves settings data
        /// </summary>
        bool SaveSettings(DataTable settingData);

        /// <summary>
        /// Returns intimation template data
        /// </summary>
        DataTable GetIntimationData(int IntiTempID, bool reset);
    }

    /// <summary>
    /// Reads and saves settings data that spans several tables
    /// </summary>
    public interface IConfigurationSettingsDALExtended
    {
        /// <summary>
        /// Returns every settings table for the user, Application and IFA
        /// </summary>
        DataSet GetDefaultSettings(int userID, int appID, int ifaid);

        /// <summary>
        /// Saves every settings table
        /// </summary>
        bool SaveSettings(DataSet settingsData);
    }

    /// <summary>
    /// Reads and saves greeting-card rules and the header and footer
    /// </summary>
    public interface IGreetingsDAL
    {
        /// <summary>
        /// Gets the Greetings data
        /// </summary>
        DataSet GetData(DBParameters param);

        /// <summary>
        /// Saves the Greetings
        /// </summary>
        bool SaveData(DataSet dsConfigData);

        /// <summary>
        /// Returns the header and footer
        /// </summary>
        DataTable GetGreeHFData();
    }
}
