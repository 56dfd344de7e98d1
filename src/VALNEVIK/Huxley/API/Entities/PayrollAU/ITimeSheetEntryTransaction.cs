/*
 * A timesheet entry transaction, holding its memo and date.
 */
using System;

namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface ITimeSheetEntryTransaction
    {
        string Memo { get; set; }
        DateTime Date { get; set; }
    }
}
