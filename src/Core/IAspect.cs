namespace VALNEVIK.Huxley.BusinessLayer.Core
{
    /// <summary>
    /// Marks a cross-cutting operation (combining, starting a new financial year) that each
    /// repository may take part in; RepositoryFactory.ProcessAspect finds its implementers.
    /// </summary>
    public interface IAspect
    {
    }
}
