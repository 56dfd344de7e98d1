namespace VALNEVIK.Huxley.BusinessLayer.API.Core
{
    /// <summary>
    /// A line whose position in its parent is stored, so it can be renumbered before a save.
    /// </summary>
    public interface IOrderedItem
    {
        int LineNumber { get; set; }
    }
}
