namespace VALNEVIK.Huxley.API.Entities.Lines
{
    /// <summary>
    /// A header line of a quote.
    /// </summary>
    public interface IQuoteVoucherHeaderLine
    {
    }
}
