using System;

namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// A session on a company file as the API hands it to callers (the business layer's unit of
    /// work). Disposing it ends the session.
    /// </summary>
    public interface IDataSession : IDisposable
    {
    }
}
