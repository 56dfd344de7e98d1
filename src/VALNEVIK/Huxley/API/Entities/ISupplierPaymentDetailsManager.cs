using VALNEVIK.Huxley.BusinessLayer.API.Managers;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of supplier payment details.
    /// </summary>
    public interface ISupplierPaymentDetailsManager : IBusinessObjectManager<ISAPISupplierPaymentDetails>
    {
    }
}
