namespace Bralerio.Shared.VMGold
{
    /// <summary>
    /// Names that place the stored procedures
    /// </summary>
    public static class DBSettings
    {
        /// <summary>
        /// Owner of the database objects
        /// </summary>
        public const string DBObjectOwner = "dbo";

        /// <summary>
        /// Returns the database that holds the procedures for the database in use. Each database
        /// holds its own.
        /// </summary>
        /// <param name="dbInUse">Name of the database in use</param>
        public static string CommonDBName(string dbInUse)
        {
            return dbInUse;
        }
    }
}
