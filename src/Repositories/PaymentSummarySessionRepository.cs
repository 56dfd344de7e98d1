/*
 * Looks up payment summary sessions through the unit of work, either by payroll year and
 * specification or as the most recent one.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
	public class PaymentSummarySessionRepository
		: Repository<ISAPIPaymentSummarySession>
		, IPaymentSummarySessionRepository
	{
		internal PaymentSummarySessionRepository(IProductProfile profile)
			: base(profile)
		{
		}

		/// <summary>
		/// A session matches only if both the specification id and the payroll year match. The
		/// first match is returned, or null if there is none.
		/// </summary>
		public IPaymentSummarySession GetPaymentSummarySession(IUnitOfWork uow, int payrollYear, int electronicReportingSpecificationId)
		{
			return uow.GetTable<PaymentSummarySession>(false)
				.Where(p => p.ElectronicReportingSpecificationId == electronicReportingSpecificationId && p.PayrollYear == payrollYear)
				.FirstOrDefault();
		}

		/// <summary>
		/// The session with the highest PayrollYear comes first. Sessions that share that year are
		/// not ordered further. The result is null when the table is empty.
		/// </summary>
		public IPaymentSummarySession GetLatestPaymentSummarySession(IUnitOfWork uow)
		{
			return uow
				.GetTable<PaymentSummarySession>(false)
				.OrderByDescending(x => x.PayrollYear)
				.FirstOrDefault();
		}
	}
}
