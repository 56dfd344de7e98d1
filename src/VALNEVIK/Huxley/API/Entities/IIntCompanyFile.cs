using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// The company file as the library's own layers see it: the public contract plus the connection
    /// it was opened over.
    /// </summary>
    public interface IIntCompanyFile : ICompanyFile
    {
        IConnection Connection { get; }
    }
}
