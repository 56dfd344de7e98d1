/*
 * An aggregate root that is both an ICardRegister and a periodic value keyed by CardRegisterKey,
 * with a settable card id.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Services.Entities;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPICardRegister : IAggregateRoot, ICardRegister, IPeriodicValue<CardRegisterKey>
    {
        int CardId { get; set; }
    }
}
