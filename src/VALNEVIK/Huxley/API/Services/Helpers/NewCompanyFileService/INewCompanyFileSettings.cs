namespace VALNEVIK.Huxley.API.Services.Helpers.NewCompanyFileService
{
    /// <summary>
    /// Where and under which file name a new company file is created.
    /// </summary>
    public interface INewCompanyFileSettings
    {
        CompanyFileLocation FileLocation { get; }

        /// <summary>
        /// The full path of the company file.
        /// </summary>
        string DatabaseFileName { get; }

        /// <summary>
        /// The local folder that holds the working copies of online files.
        /// </summary>
        string LocalFileNameForOnlineFiles { get; }
    }
}
