/*
 * Pairs a primary and a secondary account by their integer ids.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface IAccountPair
    {
        int PrimaryAccountId { get; set; }
        int SecondaryAccountId { get; set; }
    }
}
