/*
 * Employee pay event with its payment event id, pay run Guid, creation date, optional process
 * date, processing user, event type, adjustment flag and optional final gross pay.
 */
using System;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISapiEmployeePayEvent : IEmployeePayEvent
    {
        int EmployeePaymentEventId { get; set; }
        Guid PayrunId { get; set; }
        DateTime CreationDate { get; set; }
        string ProcessUser { get; set; }
        DateTime? ProcessDate { get; set; }
        string EventType { get; set; }
        bool IsAdjustment { get; set; }
        decimal? FinalPayNormalGrossPay { get; set; }
    }
}
