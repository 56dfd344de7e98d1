/*
 * Repository for time sheet entry transactions; beyond the base repository, its only addition is
 * creating new transaction lines through the factory.
 */
using System.Linq.Expressions;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Events;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.TimeBilling;
using PayrollAU = VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class TimeSheetEntryTransactionRepository : Repository<ISAPITimeSheetEntryTransaction>, ITimeSheetEntryTransactionRepository
	{
		internal TimeSheetEntryTransactionRepository(IProductProfile productProfile) : base(productProfile) { }

		/// <summary>
		/// Fetched again on each access with an as cast, so it is null if GetFactory returns
		/// something other than an ITimeSheetEntryTransactionFactory, and the call below would then
		/// throw NullReferenceException.
		/// </summary>
		private ITimeSheetEntryTransactionFactory Factory
		{
			get { return GetFactory() as ITimeSheetEntryTransactionFactory; }
		}

		public ITimeSheetEntryTransactionLine GetNewTimeSheetEntryTransactionLine()
		{
			return Factory.GetNewTimeSheetEntryTransactionLine();
		}

    }
}
