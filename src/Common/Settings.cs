using System;

namespace Common
{
    /// <summary>
    /// Settings of the running installation
    /// </summary>
    public class Settings
    {
        /// <summary>
        /// Table hint spliced after table names; empty on PostgreSQL
        /// </summary>
        public static string dbNoLockString = string.Empty;

        /// <summary>
        /// The connection string: the environment variable CONSIGN_DB, else the database of db/setup.sh
        /// </summary>
        public static string connectionString = Environment.GetEnvironmentVariable("CONSIGN_DB")
            ?? "Host=localhost;Username=consign;Password=consign;Database=consign";

        public static GeneralSetting generalSetting = new GeneralSetting();

        public class GeneralSetting
        {
            /// <summary>
            /// Language of the AcSubK rows shown with a bill
            /// </summary>
            public string lang = "EN";
        }
    }
}
