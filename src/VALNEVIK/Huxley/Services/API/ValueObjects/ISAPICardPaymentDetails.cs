/*
 * Card payment details as a domain object cloneable to its own type, with settable string
 * authorisation code, card expiry, card name and card number.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.Services.API.ValueObjects
{
    public interface ISAPICardPaymentDetails : ICloneable<ISAPICardPaymentDetails>, IDomainObject, ICardPaymentDetails
    {
        string AuthorisationCode { get; set; }
        string CardExpiry { get; set; }
        string CardName { get; set; }
        string CardNumber { get; set; }
    }
}
