/*
 * Business object with a settable, nullable id of the event that reverses it.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IBusinessEventBase : IBusinessObject
    {
        int? ReversalBusinessEventId { get; set; }
    }
}
