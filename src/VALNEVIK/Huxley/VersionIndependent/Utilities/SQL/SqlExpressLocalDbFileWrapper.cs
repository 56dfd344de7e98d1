using System;
using System.IO;

namespace VALNEVIK.Huxley.VersionIndependent.Utilities.SQL
{
    /// <summary>
    /// File names of a LocalDB database: the data file and, beside it, its log file.
    /// </summary>
    public static class SqlExpressLocalDbFileWrapper
    {
        private const string LogFileSuffix = "_log.ldf";

        /// <summary>
        /// The log file that goes with a data file: "Company.mdf" gives "Company_log.ldf" in the
        /// same folder.
        /// </summary>
        public static string GetLogFilePath(string databaseFilePath)
        {
            if (string.IsNullOrEmpty(databaseFilePath)) throw new ArgumentNullException("databaseFilePath");

            var directory = Path.GetDirectoryName(databaseFilePath) ?? string.Empty;
            return Path.Combine(directory, Path.GetFileNameWithoutExtension(databaseFilePath) + LogFileSuffix);
        }
    }
}
