/*
 * Service-layer time billing task register adding nothing to ITimeBillingTaskRegister.
 */
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.Services.API.ValueObjects
{
    public interface ISAPITimeBillingTaskRegister : ITimeBillingTaskRegister
    {
    }
}
