namespace VALNEVIK.Huxley.API.Entities.Lines
{
    /// <summary>
    /// A line of an inventory quantity adjustment.
    /// </summary>
    public interface IInventoryAdjustQuantityEventLine
    {
    }
}
