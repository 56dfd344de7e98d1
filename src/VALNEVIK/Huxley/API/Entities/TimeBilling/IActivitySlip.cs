/*
 * An activity slip holding an optional hourly salary payroll category id.
 */
namespace VALNEVIK.Huxley.API.Entities.TimeBilling
{
    public interface IActivitySlip
    {
        int? HourlySalaryPayrollCategoryId { get; set; }
    }
}
