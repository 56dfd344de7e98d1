/*
 * Payment details merging bank and card payment details with IPaymentDetails and ICloneable over
 * its own type.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.Services.API.ValueObjects
{
    public interface ISAPIPaymentDetails : ICloneable<ISAPIPaymentDetails>, ISAPIBankPaymentDetails, ISAPICardPaymentDetails, IPaymentDetails
    {
    }
}
