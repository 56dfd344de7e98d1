/*
 * Declares operations on a company database and its files. It checks existence and creates the
 * database for a product version and feature mask. It inserts settings, accounts, preferences,
 * email profiles and tax codes from data tables, and toggles foreign-key constraints. It also
 * marks the file read-only, moves or renames files, and runs an upgrade to a version.
 */
using VALNEVIK.Huxley.API.Entities;
using System;
using System.Data;

namespace VALNEVIK.Huxley.API.Core
{
    public interface ICompanyFileManager
    {
        bool DatabaseExists();
        void CreateDatabase(Version productVersion, int featureSetMask);
        void InsertCompanySettings();
        void InsertCompanyDefaultForm();
        void InsertAccounts(DataTable accountTable);
        void InsertCompanyFileSettings(DataTable companysettingsTable);
        void InsertCompanyFilePreferences(DataTable companypreferencesTable);
        void MarkAsReadOnly();
        void InsertFKConstraints();
        void DisableFKConstraints();
        void EnableFKConstraints();
        void InsertCompanySendEmailProfile(DataTable companySendEmailProfileListdataTable);
        void InsertTaxCodes(DataTable sourceData);
        void MoveTempFileToFinalLocation(string tempFilePath, string destinationFilePath);
        void CleanUpTempFile(string tempFilePath);
        void RenameCompanyFile(string oldFileName, string newFileName);
        void RunUpgradeProcess(string filePath, Version version);
    }
}
