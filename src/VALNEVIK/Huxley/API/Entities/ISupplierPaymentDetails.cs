/*
 * Supplier payment details whose remittance method reuses the DocumentAction enum.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ISupplierPaymentDetails : IBusinessObject
    {
        DocumentAction RemittanceMethod { get; set; }
    }
}
