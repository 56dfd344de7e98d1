namespace VALNEVIK.Huxley.API.Services.Helpers.NewCompanyFileService
{
    public enum CompanyFileLocation
    {
        /// <summary>
        /// A file on this computer.
        /// </summary>
        Local,
        Server,
        Online,
    }
}
