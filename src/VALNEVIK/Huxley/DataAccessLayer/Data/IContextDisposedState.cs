/*
 * Reports whether the context has been disposed; callers can only read it.
 */
namespace VALNEVIK.Huxley.DataAccessLayer.Data
{
    public interface IContextDisposedState
    {
        bool IsDisposed { get; }
    }
}
