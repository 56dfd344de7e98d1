/*
 * Backs up a file-based database by zipping its single database file, taken from the company
 * file's connection, with the given password. The zip agent's progress is relayed as
 * PercentComplete events. Construction fails unless the connection is a SqlCeConnection. Backup
 * checks the target path and that the database file exists before zipping; Archive and
 * CancelBackup throw.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using VALNEVIK.Huxley.Services.API.Core;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.Utilities.General;
using VALNEVIK.Huxley.VersionIndependent.Utilities;

namespace VALNEVIK.Huxley.BusinessLayer.Core
{
    internal class SqlCeBackupManager : IBackupManager
    {
        private readonly string _dbFilePath;

        public SqlCeBackupManager(ISAPICompanyFile sapiCompanyFile)
        {
            var sqlCeConnection = sapiCompanyFile.Connection as SqlCeConnection;

            if (sqlCeConnection == null)
            {
                throw new ArgumentException("This is not a SqlCeConnection");
            }

            _dbFilePath = sqlCeConnection.DatabasePath;
        }

        public void RemoveExistingBackupFileIfExists(string backupFileName)
        {
            // A missing file is not an error, though File.Delete can still throw if the file is
            // locked or read-only.
            if (File.Exists(backupFileName))
            {
                File.Delete(backupFileName);
            }
        }

        public void Backup(string path, string password, Guid requestId)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentException("path must not be empty", nameof(path));
            }

            // The list holds only the database file, so Backup fails with FileOrDirectoryNotFound
            // whenever that one file is missing.
            var filesToBackup = new List<string>(){_dbFilePath};
            if (CheckAllFilesExist(filesToBackup))
            {
                CreateValnevikBackupFile(filesToBackup, path, password);
            }
            else
            {
                throw new HuxleyDataException(ExceptionCodes.FileOrDirectoryNotFound);
            }
        }

        private void CreateValnevikBackupFile(IEnumerable<string> filesToBackup, string fileName, string password)
        {
            var agent = new ZipAgent();
            // A handler is attached to each new agent, so every Backup call reports its progress
            // through PercentComplete.
            agent.PercentComplete += AgentProgressHandler;
            agent.FileNames.AddRange(filesToBackup);
            agent.Zip(fileName, password, false);
        }

        void AgentProgressHandler(object sender, AgentProgressEventArgs e)
        {
            OnPercentComplete(new PercentCompleteEventArgs(e.Percent));
        }

        protected virtual void OnPercentComplete(PercentCompleteEventArgs e)
        {
            // Builds a fresh argument object with the same percentage and this manager as sender.
            PercentComplete?.Invoke(this, new PercentCompleteEventArgs(e.Percent));
        }

        public event PercentCompleteEventHandler PercentComplete;

        public void Archive(string path, string password)
        {
            throw new NotImplementedException("This is not implemented for SqlCe");
        }

        private static bool CheckAllFilesExist(IEnumerable<string> filesToBackup)
        {
            // All returns true for an empty list, but here the list always holds the database
            // path.
            return filesToBackup.All(File.Exists);
        }

        public void CancelBackup(Guid requestId)
        {
            throw new NotImplementedException("This is not implemented for SqlCe");
        }
    }
}
