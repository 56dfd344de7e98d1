/*
 * Manager for shipping methods that takes everything from IBusinessObjectManager and adds nothing.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface IShippingMethodManager : IBusinessObjectManager<ISAPIShippingMethod>
    {
    }
}
