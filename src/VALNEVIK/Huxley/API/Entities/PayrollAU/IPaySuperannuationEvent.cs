/*
 * A superannuation payment event: the card's first, last and company names, a dated range, and an
 * optional id of a reversed event.
 */
using System;

namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IPaySuperannuationEvent
    {
        string CardFirstName { get; set; }
        string CardLastName { get; set; }
        string CardCompanyName { get; set; }
        /// <summary>
        /// Null when this event does not reverse another one.
        /// </summary>
        int? ReversedPaySuperannuationEventId { get; set; }
        DateTime DatedFrom { get; set; }
        DateTime DatedTo { get; set; }
    }
}
