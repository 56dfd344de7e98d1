using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.Services.API.ValueObjects
{
    public interface ISAPICardPaymentDetails : ICloneable<ISAPICardPaymentDetails>, IDomainObject
    {
        string AuthorisationCode { get; set; }
        string CardExpiry { get; set; }
        string CardName { get; set; }
        string CardNumber { get; set; }
    }
}
