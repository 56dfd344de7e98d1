/*
 * Exposes the allocated portion of a transfer event as a read-only amount.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IBaseTransferEvent
    {
        IAmount AllocatedAmount { get; }
    }
}
