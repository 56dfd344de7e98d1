namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// The thirteen period values of a register, read and written by period index.
    /// </summary>
    public interface IPeriodIndexer
    {
        decimal this[int index] { get; set; }
    }
}
