using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.API.Utilities.Combine;
using VALNEVIK.Huxley.BusinessLayer.Aspects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    /// <summary>
    /// Class managing business events recurring templates
    /// </summary>
    public class CashReceiptEventTemplateRepository : BusinessEventTemplateRepository<ISAPICashReceiptEventTemplate, ISAPICashReceiptEventLineTemplate>, ICashReceiptEventTemplateRepository,ICombineAccounts, ICombineCards, ICombineTaxCodes
    {
        /// <summary>
        /// Factory cast once in the constructor so every line and template creation goes through
        /// the cash-receipt specific factory.
        /// </summary>
        private readonly ICashReceiptEventTemplateFactory _factory;

        public CashReceiptEventTemplateRepository(IProductProfile profile)
            : base(profile)
        {
            // The cast assumes the base repository returns an ICashReceiptEventTemplateFactory for
            // this profile; any other factory type throws InvalidCastException at construction.
            _factory = (ICashReceiptEventTemplateFactory) GetFactory();
        }

        /// <summary>
        /// Inserts a CashReceiptEventRecuringTransaction into the database
        /// </summary>
        /// <param name="uow">The unit of work</param>
        /// <param name="aggregate">The CashReceiptEventRecuringTransaction</param>
        public override void Insert(IUnitOfWork uow, ISAPICashReceiptEventTemplate aggregate)
        {
            // Lines are ordered before the base insert so the stored line order reflects the list
            // as given.
            RepositoryBase.OrderList(aggregate.Lines.Cast<IOrderedItem>());
            base.Insert(uow, aggregate);
        }

        /// <summary>
        /// Updates a CashReceiptTransactionTemplate
        /// </summary>
        /// <param name="uow">The unit of work</param>
        /// <param name="aggregate">The CashReceiptTransactionTemplate</param>
        public override void Update(IUnitOfWork uow, ISAPICashReceiptEventTemplate aggregate)
        {
            // Reordered on every update as well, since lines may have been added, removed or moved
            // since the last save.
            RepositoryBase.OrderList(aggregate.Lines.Cast<IOrderedItem>());
            base.Update(uow, aggregate);
        }

        /// <summary>
        /// Gets a new CashReceiptEventTemplateLine
        /// </summary>
        /// <returns>Gets a new CashReceiptEventTemplateLine</returns>
        public ISAPICashReceiptEventLineTemplate GetNewLine()
        {
            return _factory.GetNewLine();
        }

        /// <summary>
        /// Finance-charge lines come from the same factory as ordinary lines but have their own
        /// template type.
        /// </summary>
        public ISAPICashReceiptEventFinanceChargeLineTemplate GetNewFinanceChargeLine()
        {
            return _factory.GetNewFinanceChargeLine();
        }

        /// <summary>
        /// Gets an CashReceiptTransactionTemplate
        /// </summary>
        /// <returns>Gets an CashReceiptTransactionTemplate</returns>
        public ISAPICashReceiptEventTemplate GetNewItem(ISAPICashReceiptEvent cashReceiptEvent)
        {
            return _factory.GetNewItem(cashReceiptEvent);
        }

        /// <summary>
        /// The unit of work is not used here; the factory copies the event into the template in
        /// memory and nothing is written until the template is saved.
        /// </summary>
        public void Save2Template(IUnitOfWork ds, ISAPICashReceiptEvent source, ISAPICashReceiptEventTemplate template)
        {
            _factory.Save2Template(source, template);
        }

        /// <summary>
        /// Gets a collection of CashReceiptTransactionTemplate based on the data session and query
        /// </summary>
        /// <param name="ds">The data session</param>
        /// <param name="query">The query</param>
        /// <returns>Returns a collection of CashReceiptTransactionTemplate based on the data session and query</returns>
        public IEnumerable<ISAPICashReceiptEventTemplate> GetItems(IUnitOfWork ds,
                                                                            IExecutableQuery<ISAPICashReceiptEventTemplate>
                                                                                query)
        {
            return query.DoQuery(GetAllItems(ds));
        }


        /// <summary>
        /// The base copy does not add lines, so each line is duplicated here into a fresh line from
        /// the factory.
        /// </summary>
        public override ISAPICashReceiptEventTemplate GetDuplicateItem(ISAPICashReceiptEventTemplate other)
        {
            var cashReceiptEventTemplate = base.GetDuplicateItem(other);

            foreach (var line in other.Lines)
            {
                var newLine = line is ISAPICashReceiptEventFinanceChargeLineTemplate
                    ? (ICashReceiptEventLineTemplateBase)GetNewFinanceChargeLine()
                    : GetNewLine();
                // Only value-type members are copied, so references on the source line are not
                // carried onto the new line.
                LinqEntityCopier.CopyValueTypes(newLine, line, false);
                cashReceiptEventTemplate.Lines.Add(newLine);
            }

            return cashReceiptEventTemplate;
        }

        /// <summary>
        /// Query all cash receipt templates related to the specified job id
        /// </summary>
        /// <param name="uow">The uow</param>
        /// <param name="jobId">The job id</param>
        /// <returns>Returns a query all cash receipt templates related to the specified job id</returns>
        public IEnumerable<ISAPICashReceiptEventTemplate> GetCashReceiptTemplateByJobId(IUnitOfWork uow, int jobId)
        {
            // A template matches when at least one of its lines carries the job id; the query
            // stays deferred until enumerated.
            return
                uow.GetTable<BusinessEventTemplate>(false).OfType<CashReceiptEventTemplate>().Where(
                    s => s.BusinessEventLineTemplate.Any(l => l.JobId == jobId));
        }

        /// <summary>
        /// Returns the count of CashReceiptTransactionRecuringTemplates
        /// </summary>
        /// <param name="uow">The unit of work</param>
        /// <param name="query">The query</param>
        /// <returns>Returns the count of CashReceiptTransactionRecuringTemplates</returns>
        public int GetItemCount(IUnitOfWork uow, IExecutableQuery<ISAPICashReceiptEventTemplate> query)
        {
            // Filtering to CashReceiptEventTemplate keeps other template kinds sharing the
            // BusinessEventTemplate table out of the count.
            var table = uow.GetTable<BusinessEventTemplate>(false).OfType<CashReceiptEventTemplate>();
            return query.DoQueryCount(table);
        }

        /// <summary>
        /// Returns whether or not there are any cash receipt templates
        /// </summary>
        /// <param name="uow">The unit of work</param>
        /// <param name="query">The query</param>
        /// <returns>Returns whether or not there are any cash receipt templates</returns>
        public bool HasAnyItems(IUnitOfWork uow, IExecutableQuery<ISAPICashReceiptEventTemplate> query)
        {
            var table = uow.GetTable<BusinessEventTemplate>(false).OfType<CashReceiptEventTemplate>();
            return query.DoQueryAny(table);
        }

        /// <summary>
        /// Header rows pointing at the secondary account are moved to the primary one first, then
        /// the line rows are handled separately.
        /// </summary>
        void ICombineAccounts.CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
        {
            unitOfWork.UpdateSet<BusinessEventTemplate, CashReceiptEventTemplate>(
                _x => _x.AccountId == accountPair.SecondaryAccountId, new ColumnAssignment<CashReceiptEventTemplate, int?>(_x => _x.AccountId, accountPair.PrimaryAccountId, unitOfWork.Connection));

            // combine all the account in the event line table, as event line template inherit from event line, cashReceiptEventline in the BusinessEventLine table, so use typeof(CashReceiptEventLineTemplateBase) NOT typeof (CashReceiptEventLineTemplate)
            AccountCombiner.CombineAccountsForEventTemplateLines<CashReceiptEventLineTemplateBase>(unitOfWork, accountPair);
        }

        /// <summary>
        /// Only the template header carries a card, so only that table is updated when cards are
        /// combined.
        /// </summary>
        void ICombineCards.CombineCards(IUnitOfWork unitOfWork, ICardPair cardPair)
        {
            unitOfWork.UpdateSet<BusinessEventTemplate, CashReceiptEventTemplate>(
                _x => _x.CardId == cardPair.SecondaryCardId, new ColumnAssignment<CashReceiptEventTemplate, int?>(_x => _x.CardId, cardPair.PrimaryCardId, unitOfWork.Connection));
        }

        /// <summary>
        /// Tax codes live only on lines, so only the line template table is updated here.
        /// </summary>
        public void CombineTaxCodes(IUnitOfWork unitOfWork, ITaxCodePair taxCodePair)
        {
            unitOfWork.UpdateSet<BusinessEventLineTemplate, CashReceiptEventLineTemplate>(
                _x => _x.TaxCodeId == taxCodePair.SecondaryTaxCodeId, new ColumnAssignment<CashReceiptEventLineTemplate, int?>(_x => _x.TaxCodeId, taxCodePair.PrimaryTaxCodeId, unitOfWork.Connection));
        }
    }
}
