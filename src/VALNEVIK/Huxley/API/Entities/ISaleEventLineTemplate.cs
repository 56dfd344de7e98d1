/*
 * Sale line template that exposes only an optional account id.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface ISaleEventLineTemplate
    {
        int? AccountId { get; set; }
    }
}
