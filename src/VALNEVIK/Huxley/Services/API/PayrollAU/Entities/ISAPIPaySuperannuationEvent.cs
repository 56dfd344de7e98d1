/*
 * Superannuation payment transfer event whose lines are held in a list with only a getter.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Utilities.Attributes;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPIPaySuperannuationEvent : ISAPIBaseTransferEvent
    {
        IList<IPaySuperannuationEventLine> Lines { get; }
    }
}
