/*
 * Kinds of card, numbered from Customer at 0 to Account at 4.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public enum CardType
    {
        Customer,
        Supplier,
        Employee,
        Personal,
        Account
    }
}
