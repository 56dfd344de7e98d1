/*
 * An aggregate root whose own members are a settable card id and a settable foreign currency id.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPICardBalanceForeign : IAggregateRoot
    {
        int CardId { get; set; }
        int ForeignCurrencyId { get; set; }
    }
}
