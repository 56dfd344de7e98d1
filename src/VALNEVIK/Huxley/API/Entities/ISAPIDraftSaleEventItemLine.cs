/*
 * Item kind of draft sale event line; adds no members.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface ISAPIDraftSaleEventItemLine : ISAPIDraftSaleEventLine
    {
    }
}
