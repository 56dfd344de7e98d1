/*
 * Receive item event with its list of lines and the optional id of the receive item event it
 * reverses.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IReceiveItemEvent : IBusinessObject
    {
        int? ReversedReceiveItemEventId { get; }
        IList<IReceiveItemEventLine> Lines { get; }
    }
}
