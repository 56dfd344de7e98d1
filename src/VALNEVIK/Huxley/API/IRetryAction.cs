using System;

namespace VALNEVIK.Huxley.API
{
    /// <summary>
    /// Runs an action, trying it again when it fails in a way the implementation deems worth
    /// retrying.
    /// </summary>
    public interface IRetryAction
    {
        void Execute(Action action);

        T Execute<T>(Func<T> action);
    }
}
