namespace VALNEVIK.Huxley.Utilities.Context
{
    /// <summary>
    /// An entity that rebuilds state of its own (value objects, tracked originals) after its columns
    /// are read from the store.
    /// </summary>
    public interface ILoadable
    {
        void OnLoaded();
    }
}
