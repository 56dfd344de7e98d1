/*
 * Sales-tax basis with one member, ITEM_DETAILS, whose underlying value is 0.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public enum CalculateSalesTaxOn
    {
        ITEM_DETAILS
    }
}
