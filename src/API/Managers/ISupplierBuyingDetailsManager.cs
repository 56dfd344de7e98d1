/*
 * Manager contract for ISAPISupplierBuyingDetails entities; IBusinessObjectManager supplies every
 * member.
 */
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Managers
{
    public interface ISupplierBuyingDetailsManager : IBusinessObjectManager<ISAPISupplierBuyingDetails>
    {
    }
}
