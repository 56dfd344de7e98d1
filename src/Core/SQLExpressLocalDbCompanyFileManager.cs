/*
 * Manages company files held as SQL Server Express LocalDB databases. Each is a data file with a
 * companion log file whose path SqlExpressLocalDbFileWrapper derives. The constructor attaches the
 * file to the MSSQLLocalDB instance, and the copy, rename and delete overrides act on both files
 * together.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Threading;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.DataUpgrader;
using VALNEVIK.Huxley.VersionIndependent.Utilities.SQL;

namespace VALNEVIK.Huxley.BusinessLayer.Core
{
    public class SQLExpressLocalDbCompanyFileManager : CompanyFileManager
    {
        /// <summary>
        /// The retry count and interval go to RetryDbAction; the timeout reaches the database
        /// manager as three minutes.
        /// </summary>
        private const int DatabaseOpenRetryTime = 3;
        private const int DatabaseOpenRetryIntervalMilliseconds = 10000;
        private const int DefaultConnectionTimeOurInMinutes = 3;

        public SQLExpressLocalDbCompanyFileManager(string fullPathFileName) : base(fullPathFileName)
        {
            if (string.IsNullOrEmpty(fullPathFileName))
            {
                throw new ArgumentNullException("fullPathFileName");
            }

            var builder = new SqlConnectionStringBuilder
            {
                DataSource = @"(LocalDb)\MSSQLLocalDB",
                AttachDBFilename = fullPathFileName
            };

            var retryDbAction = new RetryDbAction(DatabaseOpenRetryTime, DatabaseOpenRetryIntervalMilliseconds);
            DatabaseManager = new SqlExpressLocalDbDatabaseManager(builder.ConnectionString, retryDbAction, TimeSpan.FromMinutes(DefaultConnectionTimeOurInMinutes));
        }

        public override void MoveTempFileToFinalLocation(string tempFilePath, string destinationFilePath)
        {
            // Connections are closed before copying; the thread then waits one second before the
            // copy and two seconds after it.
            DatabaseManager.CloseAllConnections();
            Thread.Sleep(1000);
            string tempLogFilePath = SqlExpressLocalDbFileWrapper.GetLogFilePath(tempFilePath);
            string destLogFilePath = SqlExpressLocalDbFileWrapper.GetLogFilePath(destinationFilePath);

            // Unlike the Compact manager, this copy does not overwrite, so an existing destination
            // data file throws IOException; the log file is copied only when none exists at the
            // destination yet.
            File.Copy(tempFilePath, destinationFilePath);
            Thread.Sleep(2000);

            if (!File.Exists(destLogFilePath))
            {
                File.Copy(tempLogFilePath, destLogFilePath);
            }

            // DatabaseManager is repointed at the copied file.
            DatabaseManager.ChangeDatabaseLocation(destinationFilePath);
        }

        public override void CleanUpTempFile(string tempFilePath)
        {
            string tempLogFilePath = SqlExpressLocalDbFileWrapper.GetLogFilePath(tempFilePath);
            TryDeleteFile(tempFilePath);
            TryDeleteFile(tempLogFilePath);
        }

        public override void RunUpgradeProcess(string filePath, Version version)
        {
            // The upgrader attaches filePath itself, using Windows integrated security.
            try
            {
                // prebuilt project, using Data Source and NOT DataSource because of version incompatability http://stackoverflow.com/questions/27023020/what-is-the-different-between-data-source-and-datasource
                IUpgrader upgrader = new Upgrader(new SqlConnectionStringBuilder
                {
                    DataSource = @"(LocalDb)\MSSQLLocalDB",
                    AttachDBFilename = filePath,
                    IntegratedSecurity = true
                }.ConnectionString, DbProvider.MsSql);

                upgrader.Upgrade(version.Major);
            }
            catch (Exception ex)
            {
                throw new HuxleyApplicationException(ExceptionCodes.ErrorUpdatingCompanyFile, ex);
            }
        }

        public override void RenameCompanyFile(string oldFileName, string newFileName)
        {
            string oldLogFilePath = SqlExpressLocalDbFileWrapper.GetLogFilePath(oldFileName);
            string newLogFilePath = SqlExpressLocalDbFileWrapper.GetLogFilePath(newFileName);
            // The data file moves first; if the log move then fails, the data file stays renamed.
            File.Move(oldFileName, newFileName);
            File.Move(oldLogFilePath, newLogFilePath);
        }
    }
}
