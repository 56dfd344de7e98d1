namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Told by the data context when it starts tracking the entity.
    /// </summary>
    public interface IEntityTrackedNotification
    {
        void OnTrackedByContext();
    }
}
