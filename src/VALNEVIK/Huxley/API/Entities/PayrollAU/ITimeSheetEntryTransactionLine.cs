/*
 * Line of a timesheet entry transaction, recording how many hours of one timesheet entry it pays.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface ITimeSheetEntryTransactionLine : IBusinessObject
    {
        int TimeSheetEntryTransactionId { get; set; }
        int TimeSheetEntryId { get; set; }
        decimal HoursPaid { get; set; }
    }
}
