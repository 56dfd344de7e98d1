namespace VALNEVIK.Huxley.DataAccessLayer.Data
{
    /// <summary>
    /// Records the order in which new entities are registered, so they can be inserted in that
    /// order.
    /// </summary>
    public interface ITrackInsertOrdering
    {
        void Add(object entity);

        void Remove(object entity);
    }
}
