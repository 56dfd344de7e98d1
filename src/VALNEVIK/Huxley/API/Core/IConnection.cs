using System;

namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// Where a company file is and how it is reached, as the host hands it to a company file.
    /// </summary>
    public interface IConnection
    {
        /// <summary>The folder holding the company file.</summary>
        string LibraryPath { get; }

        /// <summary>True for a file opened in process or over the local network (not online).</summary>
        bool IsForInProcOrNetworkMode { get; }

        /// <summary>The id stored in the company file.</summary>
        Guid GetCompanyFileId();
    }
}
