namespace VALNEVIK.Huxley.Utilities.Context
{
    /// <summary>
    /// Implemented by the data context: an entity calls it from its setters so that the next read
    /// of the change tracker detects the change.
    /// </summary>
    public interface IForceDetectChanges
    {
        void ForceDetectChanges();
    }
}
