/*
 * An aggregate root holding one settable ISAPISequenceNumber.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPIIdentifierSequence : IAggregateRoot
    {
        ISAPISequenceNumber SequenceNumber { get; set; }
    }
}
