/*
 * Event types with identifier sequences, numbered 0 to 4 in order.
 */
namespace VALNEVIK.Huxley.API.Enums
{
    public enum IdentifierSequenceEventType
    {
        MiscellaneousPurchase,
        MiscellaneousSaleOrder,
        Purchase,
        SaleOrder,
        SaleOrderQuote,
    }
}
