using System;

namespace VALNEVIK.Huxley.API
{
    /// <summary>
    /// Backs up a company file into a (password protected) archive.
    /// </summary>
    public interface IBackupManager
    {
        event PercentCompleteEventHandler PercentComplete;

        void Backup(string path, string password, Guid requestId);
        void Archive(string path, string password);
        void CancelBackup(Guid requestId);
        void RemoveExistingBackupFileIfExists(string backupFileName);
    }
}
