/*
 * Specialises BusinessEventManager for ISAPIPayBillEvent and PayBillEvent, only forwarding the
 * unit of work.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public class PayBillEventManager : BusinessEventManager<ISAPIPayBillEvent, PayBillEvent>, IPayBillEventManager
	{
		public PayBillEventManager(IUnitOfWork dc)
			: base(dc)
		{
		}
	}
}
