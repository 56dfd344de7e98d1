/*
 * Specialises BusinessEventManager for ISAPIEmployeePaymentEvent and EmployeePaymentEvent. The
 * constructor only passes the unit of work to the base.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public class EmployeePaymentEventManager : BusinessEventManager<ISAPIEmployeePaymentEvent, EmployeePaymentEvent>, IEmployeePaymentEventManager
	{
		public EmployeePaymentEventManager(IUnitOfWork dc)
			: base(dc)
		{
		}
	}
}
