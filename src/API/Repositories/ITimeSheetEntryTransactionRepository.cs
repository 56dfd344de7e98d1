/*
 * Declares data access for timesheet entry transactions, with a factory for a new line for such a
 * transaction.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.Services;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	public interface ITimeSheetEntryTransactionRepository : IRepository<ISAPITimeSheetEntryTransaction>
	{
		ITimeSheetEntryTransactionLine GetNewTimeSheetEntryTransactionLine();
	}
}
