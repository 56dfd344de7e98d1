/*
 * Header line template for purchase events; declares no members of its own.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface IPurchaseEventHeaderLineTemplate : IBusinessEventLineTemplate
    {
    }
}
