/*
 * Pairs a primary and a secondary card by their integer ids.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface ICardPair
    {
        int PrimaryCardId { get; set; }
        int SecondaryCardId { get; set; }
    }
}
