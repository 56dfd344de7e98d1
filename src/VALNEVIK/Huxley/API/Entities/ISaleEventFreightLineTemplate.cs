/*
 * Sale freight line template that exposes only an optional account.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface ISaleEventFreightLineTemplate : ISaleEventLineTemplateBase
    {
        int? AccountId { get; set; }
    }
}
