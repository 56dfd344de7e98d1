namespace VALNEVIK.Huxley.Utilities.Collections
{
    /// <summary>
    /// What is about to happen to a tracked list.
    /// </summary>
    public enum ListChangeType
    {
        Add,
        /// <summary>
        /// An item leaves the list.
        /// </summary>
        Delete,
        /// <summary>
        /// The same change as <see cref="Delete"/>.
        /// </summary>
        Remove = Delete,
        /// <summary>
        /// An item is replaced by another at the same position.
        /// </summary>
        Replace
    }
}
