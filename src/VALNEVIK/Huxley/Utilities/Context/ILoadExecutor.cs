namespace VALNEVIK.Huxley.Utilities.Context
{
    /// <summary>
    /// Runs an entity's <see cref="ILoadable.OnLoaded"/> at most once per load.
    /// </summary>
    public interface ILoadExecutor
    {
        /// <summary>
        /// Marks the entity as not loaded from the store (for example a new entity being added),
        /// so <see cref="InvokeOnLoadedIfNecessary"/> no longer runs OnLoaded.
        /// </summary>
        void SuppressOnLoaded();

        void InvokeOnLoadedIfNecessary();

        void InvokeOnLoaded();
    }
}
