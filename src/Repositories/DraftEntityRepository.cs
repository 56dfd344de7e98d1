/*
 * Lists draft entities with optional filters, sorting and paging taken from a
 * DraftEntityFilterDto. GetItems chains the private helpers onto one query, and each helper
 * returns the query unchanged when its value is absent. The query runs once at ToList, with paging
 * last so that Skip and Take act on the filtered and sorted rows. The protected constructor means
 * instances come only from a derived type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class DraftEntityRepository : Repository<ISAPIDraftEntity>, IDraftEntityRepository
    {
        protected DraftEntityRepository(IProductProfile profile) : base(profile)
        {}

        public IList<ISAPIDraftEntity> GetItems (IUnitOfWork uow, DraftEntityFilterDto filters)
        {
            // OfType yields an IQueryable<DraftEntity> that the helpers can keep composing.
            var draftEntity = uow.GetTable<DraftEntity>(false).OfType<DraftEntity>();

            draftEntity = ApplyDateFilter (draftEntity, filters.DateOccurredFrom, filters.DateOccurredTo);
            draftEntity = ApplyCardIdFilter (draftEntity, filters.CardId);
            draftEntity = ApplyDraftStatusFilter (draftEntity, filters.DraftState);
            draftEntity = ApplySorting (draftEntity, filters.SortBy, filters.SortDescending);
            // Paging must come after sorting; otherwise the rows skipped would depend on an
            // unsorted order.
            draftEntity = ApplyPagination (draftEntity, filters.Offset, filters.Limit);
            return draftEntity.ToList<ISAPIDraftEntity>();
        }

        private IQueryable<DraftEntity> ApplyDateFilter (IQueryable<DraftEntity> table, DateTime? fromDate, DateTime? toDate)
        {
            // The range applies only when both bounds are set, and both ends are inclusive; a lone
            // bound is ignored.
            if (fromDate.HasValue && toDate.HasValue)
            {
                table = table.Where (e => e.DateOccurred >= fromDate.Value && e.DateOccurred <= toDate.Value);
            }

            return table;
        }

        private IQueryable<DraftEntity> ApplyCardIdFilter (IQueryable<DraftEntity> table, int? cardId)
        {
            if (cardId.HasValue)
            {
                table = table.Where (e => e.CardId == cardId.Value);
            }
            
            return table;
        }

        private IQueryable<DraftEntity> ApplyDraftStatusFilter (IQueryable<DraftEntity> table, short? draftState)
        {
            if (draftState.HasValue)
            {
                table = table.Where(e => e.DraftState == draftState.Value);
            }

            return table;
        }
        
        private IQueryable<DraftEntity> ApplySorting(IQueryable<DraftEntity> table, string sortBy, bool sortDescending)
        {
            // A null, empty or whitespace sortBy leaves the order unspecified, so the paging that
            // follows has no defined order.
            if (string.IsNullOrWhiteSpace(sortBy))
            {
                return table;
            }

            // ToLower makes matching case-insensitive, so "DateOccurred" selects the date sort;
            // "amount" sorts by CachedAmount.
            switch (sortBy.ToLower())
            {
                case "dateoccurred":
                    table = sortDescending ? table.OrderByDescending(e => e.DateOccurred) : table.OrderBy(e => e.DateOccurred);
                    break;
                case "cardid":
                    table = sortDescending ? table.OrderByDescending(e => e.CardId) : table.OrderBy(e => e.CardId);
                    break;
                case "amount":
                    table = sortDescending ? table.OrderByDescending(e => e.CachedAmount) : table.OrderBy(e => e.CachedAmount);
                    break;
                default:
                    // Any other non-blank field throws before the query is executed.
                    throw new ArgumentException("Invalid sort field: " + sortBy);
            }

            return table;
        }

        private IQueryable<DraftEntity> ApplyPagination(IQueryable<DraftEntity> table, int offset, int limit)
        {
            // An offset of 20 and a limit of 10 return rows 21 to 30 of the result; a limit of
            // zero returns none.
            return table.Skip(offset).Take(limit);
        }
    }
}
