/*
 * Miscellaneous sale line template that exposes only an optional account id.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface ISaleEventMiscellaneousLineTemplate
    {
        int? AccountId { get; set; }
    }
}
