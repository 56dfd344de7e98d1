/*
 * Plain settable data holder for additional payment summary details: an optional summary Guid, the
 * payroll year, and flags for original and terminated.
 */
using System;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Payroll
{
  public class EmployeePaymentSummaryAdditionalInfo : IEmployeePaymentSummaryAdditionalInfo
  {
    public Guid? EmployeePaymentSummaryGuid { get; set; }
    public bool IsOriginal { get; set; }
    public int PayrollYear { get; set; }
    public bool IsTerminated { get; set; }
  }
}
