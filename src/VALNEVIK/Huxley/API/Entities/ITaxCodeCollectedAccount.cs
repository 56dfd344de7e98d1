/*
 * A collected-account record that holds only a nullable account id.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface ITaxCodeCollectedAccount
    {
        int? AccountId { get; set; }
    }
}
