using System;

namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// A named log that the classes write their diagnostics to.
    /// </summary>
    public interface ILogger
    {
        string Name { get; }

        void Debug(string format, params object[] args);
        void Info(string format, params object[] args);
        void Warn(string format, params object[] args);
        void Error(string format, params object[] args);
        void ErrorException(string message, Exception exception);
    }
}
