/*
 * Builds and seeds a new company database through an IDatabaseManager chosen when the object is
 * constructed. The static constructor sets up the factory with a schema script that EF Core
 * generates from HuxleyDataContext. The full constructor gives Online and Server locations a
 * manager from that factory and gives any other location a SQL CE manager for the settings'
 * database file. The other methods pass work to that manager: creating the database, switching
 * foreign-key constraints off and on, running SQL scripts embedded in this assembly, and
 * bulk-inserting DataTables into named tables.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Services.Core;
using VALNEVIK.Huxley.API.Services.Helpers;
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Core;
using VALNEVIK.Huxley.VersionIndependent.Utilities.SQL;
using ICompanyFileManager = VALNEVIK.Huxley.API.Core.ICompanyFileManager;
using INewCompanyFileSettings = VALNEVIK.Huxley.API.Services.Helpers.NewCompanyFileService.INewCompanyFileSettings;
using NewCompanyFileService = VALNEVIK.Huxley.API.Services.Helpers.NewCompanyFileService;

namespace VALNEVIK.Huxley.BusinessLayer.Core
{
    public class CompanyFileManager : ICompanyFileManager
    {
        #region Constants

        /// <summary>
        /// Resource names are matched by substring. The ".sql" suffix keeps
        /// "Resources.InsertCompany.sql" from also matching
        /// "Resources.InsertCompanyDefaultForm.sql".
        /// </summary>
        private const string companySqlScriptResource = "Resources.InsertCompany.sql";
        private const string readOnlyScriptResource = "Resources.ReadOnly.sql";
        private const string companyDefaultFormSqlScriptResource = "Resources.InsertCompanyDefaultForm.sql";

        #endregion
        #region Fields

        public INewCompanyFileSettings NewCompanyFileSettings { get; protected set; }
        public IDatabaseManager DatabaseManager { get; protected set; }

        #endregion
        #region Constructors

        /// <summary>
        /// A new company file's schema is the one the data model gives for its database.
        /// </summary>
        static CompanyFileManager()
        {
            // The runtime runs this once, before the type is first used. Every call of the
            // provider opens a HuxleyDataContext on the connection it is given, generates the
            // create script and disposes the context.
            DatabaseManagerFactory.SchemaScriptProvider = connection =>
            {
                using (var context = new Entities.HuxleyDataContext(new DbContextOptionsBuilder().GetOptions(connection)))
                {
                    return context.Database.GenerateCreateScript();
                }
            };
        }

        public CompanyFileManager(string fullPathFileName)
        {
        }

        /// <summary>
        /// Constructor for use by company file
        /// </summary>
        /// <param name="newCompanyFileSettings"></param>
        public CompanyFileManager(INewCompanyFileSettings newCompanyFileSettings)
        {
        }

		/// <summary>
		/// Constructor for use by company file
		/// </summary>
		public CompanyFileManager(INewCompanyFileSettings newCompanyFileSettings, string dbConnectionString, IRetryDbAction retryDbAction, TimeSpan sqlTimeout)
		{
			// The connection string has to be non-empty even when the file location leads to the
			// SQL CE branch, where it is not used.
			if (newCompanyFileSettings == null) throw new ArgumentNullException("newCompanyFileSettings");
			if (string.IsNullOrEmpty(dbConnectionString)) throw new ArgumentNullException("dbConnectionString");

			NewCompanyFileSettings = newCompanyFileSettings;
			// The retry action and the timeout are used only on the Online/Server branch. Every
			// other location uses the DatabaseFileName from the settings.
			DatabaseManager = newCompanyFileSettings.FileLocation == NewCompanyFileService.CompanyFileLocation.Online || newCompanyFileSettings.FileLocation == NewCompanyFileService.CompanyFileLocation.Server
				 ? DatabaseManagerFactory.CreateDatabaseManager(dbConnectionString, retryDbAction, sqlTimeout)
				 : new SqlCeDatabaseManager(NewCompanyFileSettings.DatabaseFileName);
		}

		/// <summary>
		/// Constructor for use by tests
		/// </summary>
		public CompanyFileManager(INewCompanyFileSettings newCompanyFileSettings, IDatabaseManager databaseManager)
		{
			if (newCompanyFileSettings == null) throw new ArgumentNullException("newCompanyFileSettings");
			if (databaseManager == null) throw new ArgumentNullException("databaseManager");

			NewCompanyFileSettings = newCompanyFileSettings;
            DatabaseManager = databaseManager;
        }

		#endregion

		#region Methods

        #region Create
		public bool DatabaseExists()
		{
			return DatabaseManager.DatabaseExists();
		}

		public void CreateDatabase(Version productVersion, int featureSetMask)
		{
			DatabaseManager.Create(productVersion, featureSetMask);
		}

		public virtual void MoveTempFileToFinalLocation(string tempFilePath, string destinationFilePath)
		{
		}

		public virtual void RenameCompanyFile(string oldFileName, string newFileName)
		{
		}
        

		public void InsertFKConstraints()
		{
			DatabaseManager.InsertFKConstraints();
		}

		public virtual void CleanUpTempFile(string tempFilePath)
		{
		}

		public void DisableFKConstraints()
		{
			DatabaseManager.DisableFKConstraints();
		}

		public void EnableFKConstraints()
		{
			DatabaseManager.EnableFKConstraints();
		}
		
		public virtual void InsertCompanySettings()
		{
			// When the resource cannot be found, GetScriptFromResources returns an empty string,
			// and that empty string is what gets executed.
			string scriptString = GetScriptFromResources(companySqlScriptResource);
			DatabaseManager.ExecuteScriptString(scriptString);
		}

        public void InsertCompanyDefaultForm()
        {
            string scriptString = GetScriptFromResources(companyDefaultFormSqlScriptResource);
            DatabaseManager.ExecuteScriptString(scriptString);
        }

        public virtual void InsertAccounts(DataTable accountTable)
		{
			DatabaseManager.InsertDataToTable(accountTable, "Account");
		}

		public virtual void InsertCompanyFileSettings(DataTable companysettingsTable)
		{
			DatabaseManager.InsertDataToTable(companysettingsTable, "CompanySettings");
		}

        public virtual void InsertCompanyFilePreferences(DataTable companypreferencesTable)
        {	
			DatabaseManager.InsertDataToTable(companypreferencesTable, "CompanyPreferences");
		}

		/// <summary>
		/// 	Inserts default sendemailprofile for the company at company initialization.
		/// </summary>
		public virtual void InsertCompanySendEmailProfile( DataTable companySendEmailProfileTable )
		{
			DatabaseManager.InsertDataToTable( companySendEmailProfileTable, "CompanySendEmailProfile" );
		}

		/// <summary>
		/// Renames the tax code columns to match the company file model and inserts the tax codes.
		/// </summary>
		public virtual void InsertTaxCodes(DataTable taxCodesTable)
		{
			//Remap the column names to match the CompanyFile database model
			taxCodesTable.Columns["id"].ColumnName = "TaxCodeId";
			// The columns are renamed in place on the caller's DataTable. The table therefore has
			// to contain "id" and "CodeType" columns when this is called, and the new names remain
			// on the table afterwards.
			taxCodesTable.Columns["CodeType"].ColumnName = "TaxCodeType";

			// The same renamed table goes into three tables, so each of them receives the same
			// rows and columns.
			DatabaseManager.InsertDataToTable(taxCodesTable, "TaxCode");
			DatabaseManager.InsertDataToTable(taxCodesTable, "TaxCodeCollectedAccount");
			DatabaseManager.InsertDataToTable(taxCodesTable, "TaxCodePaidAccount");
		}
		#endregion // Create

		public void MarkAsReadOnly()
		{
			string scriptString = GetScriptFromResources(readOnlyScriptResource);
			DatabaseManager.ExecuteScriptString(scriptString);
		}

		/// <summary>
		/// Retrieves an individual script from Resources
		/// </summary>
		/// <param name="scriptName">Resource name includes directory from CompanyFileManager</param>
		/// <returns>Contents of the script for execution</returns>
		protected static string GetScriptFromResources(string scriptName)
		{
			string scriptString = string.Empty;
			Assembly thisAssembly = Assembly.GetExecutingAssembly();
			// Manifest resource names carry a namespace prefix, so the match uses Contains rather
			// than equality. If several names match, the first one listed is used.
			string resourceName = thisAssembly.GetManifestResourceNames().FirstOrDefault(r => r.Contains(scriptName));
			// An unknown resource, or a stream that cannot be opened, gives an empty string
			// instead of an exception.
			if (string.IsNullOrWhiteSpace(resourceName)) return scriptString;

			using (Stream stream = thisAssembly.GetManifestResourceStream(resourceName))
			{
				if (stream == null) return scriptString;

				using (TextReader textReader = new StreamReader(stream))
				{
					scriptString = textReader.ReadToEnd();
                    textReader.Close();
				}
			}

			return scriptString;
		}

		/// <summary>
		/// Attempts to delete a file, fails silently.
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns>Nothing</returns>
		protected static void TryDeleteFile(string filePath)
		{
		    try
		    {
		        if (string.IsNullOrWhiteSpace(filePath)) return;
		        // A relative path is resolved against the process's current directory before the
		        // existence check.
		        string fullFilePath = Path.GetFullPath(filePath);
		        if (File.Exists(fullFilePath))
		        {
		            File.Delete(fullFilePath);
		        }
		    }
		    catch (Exception)
		    {
		        /* Fail Silently */
		    }
		}

		public virtual void RunUpgradeProcess(string filePath, Version version)
		{
		}

		#endregion
	}
}
