namespace VALNEVIK.Huxley.API.Entities.Lines
{
    /// <summary>
    /// The freight line of a quote.
    /// </summary>
    public interface IQuoteVoucherFreightLine
    {
    }
}
