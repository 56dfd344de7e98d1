/*
 * Manager for employee payment summaries, typed through the generic business object manager.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface IEmployeePaymentSummaryManager : IBusinessObjectManager<ISAPIEmployeePaymentSummary>
    {
    }
}
