/*
 * Finds the rows linking bank feed transactions to journal lines, either by a set of journal line
 * ids or by a single bank feed transaction id. Both queries read the unit of work's table and
 * materialize with ToList before returning.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Resources;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{

	public class BankFeedJournalLineRepository : Repository<ISAPIBankFeedJournalLine>, IBankFeedJournalLineRepository
	{

		public BankFeedJournalLineRepository (IProductProfile profile) : base (profile) { }

		public IEnumerable<ISAPIBankFeedJournalLine> GetItemsByJournalLines (IUnitOfWork uow, int[] journalLineIds)
		{
			// Contains on the id array keeps only rows whose journal line is listed; an empty
			// array yields an empty list.
			return uow.GetTable<BankFeedJournalLine> (false)
				.Where (e => journalLineIds.Contains (e.JournalLineId))
				.ToList ();
		}

		public IEnumerable<ISAPIBankFeedJournalLine> GetItemsByBankFeedTransactionId (IUnitOfWork uow, int bankFeedTransactionId)
		{
			// One transaction can link to several journal lines, so a list is returned, not a
			// single row.
			return uow.GetTable<BankFeedJournalLine> (false)
				.Where (e => e.BankFeedTransactionId == bankFeedTransactionId)
				.ToList ();
		}
	}
}
