/*
 * Declares the query over employee payment events, typed by ISAPIEmployeePaymentEvent and
 * IEmployeePaymentEventCriterion; its empty body leaves all behaviour to the generic Query base.
 */
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Services.API.Queries.BusinessEventTemplate;
namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEventTemplate
{
    public class EmployeePaymentEventQuery : Query<EmployeePaymentEvent, ISAPIEmployeePaymentEvent, IEmployeePaymentEventCriterion>
    {

    }
}
