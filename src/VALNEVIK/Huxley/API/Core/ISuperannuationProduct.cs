/*
 * Identifies a superannuation product by fund identifier, product id, name and ABN, each held as
 * text.
 */
namespace VALNEVIK.Huxley.API.Core
{
    public interface ISuperannuationProduct
    {
        string SuperFundIdentifier { get; set; }
        string SuperannuationProductId { get; set; }
        string SuperannuationProductName { get; set; }
        string SuperannuationProductAbn { get; set; }
    }
}
