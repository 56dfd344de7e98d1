/*
 * Exposes a transfer template's amount as a read-only amount.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IBaseTransferEventTemplate
    {
        IAmount Amount { get; }
    }
}
