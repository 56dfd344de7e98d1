namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// The company a company file is for.
    /// </summary>
    public interface ICompany
    {
        string CompanyName { get; }
    }
}
