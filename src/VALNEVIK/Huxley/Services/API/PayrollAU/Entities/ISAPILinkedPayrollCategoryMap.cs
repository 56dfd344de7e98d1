/*
 * Pairs a parent payroll category id with the id of its linked hourly wages category.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPILinkedPayrollCategoryMap
    {
        int ParentPayrollCategoryId { get; set; }
        int LinkedHourlyWagesPayrollCategoryId { get; set; }
    }
}
