/*
 * Finds the electronic reporting specification that is in effect for a given date.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using System;
using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
	public class ElectronicReportingSpecificationRepository
		: Repository<ISAPIElectronicReportingSpecification>
		, IElectronicReportingSpecificationRepository
	{
		internal ElectronicReportingSpecificationRepository(IProductProfile profile)
			: base(profile)
		{
		}

		/// <summary>
		/// Keeps specifications whose EffectiveDate is earlier than date.StartOfNextDay(), then
		/// takes the one with the latest EffectiveDate. It returns null when no specification
		/// qualifies.
		/// </summary>
		public IElectronicReportingSpecification GetElectronicReportingSpecification(IUnitOfWork uow, DateTime date)
		{
			return uow.GetTable<ElectronicReportingSpecification>(false)
				.Where(e => e.EffectiveDate < date.StartOfNextDay())
				.OrderByDescending(e => e.EffectiveDate)
				.FirstOrDefault();
		}
	}
}
