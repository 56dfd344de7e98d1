using VALNEVIK.Huxley.API.Services.Helpers.NewCompanyFileService;

namespace VALNEVIK.Huxley.Example
{
    /// <summary>
    /// Stands in for the host's new-company-file settings: a file on this computer at the given
    /// path.
    /// </summary>
    public class LocalCompanyFileSettings : INewCompanyFileSettings
    {
        public LocalCompanyFileSettings(string databaseFileName)
        {
            DatabaseFileName = databaseFileName;
        }

        public CompanyFileLocation FileLocation
        {
            get { return CompanyFileLocation.Local; }
        }

        public string DatabaseFileName { get; private set; }

        public string LocalFileNameForOnlineFiles
        {
            get { return null; }
        }
    }
}
