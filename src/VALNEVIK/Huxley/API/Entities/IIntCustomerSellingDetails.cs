/*
 * Extends ICustomerSellingDetails and adds nothing, inheriting its amounts and tax code ids.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface IIntCustomerSellingDetails : ICustomerSellingDetails
    {
    }
}
