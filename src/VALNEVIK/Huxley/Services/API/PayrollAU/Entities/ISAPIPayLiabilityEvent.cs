/*
 * Pay liability transfer event that holds its lines in a list with only a getter.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPIPayLiabilityEvent : ISAPIBaseTransferEvent
    {
        IList<IPayLiabilityEventLineBase> Lines { get; }
    }
}
