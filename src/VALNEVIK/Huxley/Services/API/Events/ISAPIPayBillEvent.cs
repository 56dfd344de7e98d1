/*
 * Pay bill event joining the base transfer event with the public pay bill contract, adding its
 * lines typed by the public pay bill line base.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.Services.API.Events
{
    public interface ISAPIPayBillEvent : ISAPIBaseTransferEvent, IPayBillEvent
    {
        IList<IPayBillEventLineBase> Lines { get; }
    }
}
