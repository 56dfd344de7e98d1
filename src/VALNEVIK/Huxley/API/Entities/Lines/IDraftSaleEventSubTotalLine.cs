namespace VALNEVIK.Huxley.API.Entities.Lines
{
    /// <summary>
    /// Marks the subtotal lines of a draft sale.
    /// </summary>
    public interface IDraftSaleEventSubTotalLine
    {
    }
}
