namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// An object stored with a row version (change counter) used for optimistic concurrency.
    /// </summary>
    public interface IRowVersion
    {
        byte[] ChangeCtr { get; set; }
    }
}
