/*
 * Stores and loads cash payment event templates and their lines, building new templates and lines
 * through a factory taken from the base repository. Insert and Update put the lines in order
 * before handing the aggregate to the base class, and GetDuplicateItem rebuilds each line through
 * the factory instead of sharing it. Queries narrow the shared business event template table down
 * to cash payment templates. The three combine methods rewrite foreign keys in bulk when two
 * accounts, cards or tax codes are merged into one.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.API.Utilities.Combine;
using VALNEVIK.Huxley.BusinessLayer.Aspects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class CashPaymentEventTemplateRepository : BusinessEventTemplateRepository<ISAPICashPaymentEventTemplate, ISAPICashPaymentEventLineTemplate>, ICashPaymentEventTemplateRepository, ICombineAccounts, ICombineCards, ICombineTaxCodes
    {
        private readonly ICashPaymentEventTemplateFactory _factory;

        public CashPaymentEventTemplateRepository(IProductProfile profile)
            : base(profile)
        {
            // The cast runs at construction, so a base factory of any other type throws
            // InvalidCastException here rather than on first use.
            _factory = (ICashPaymentEventTemplateFactory)GetFactory();
        }

        public override void Insert(IUnitOfWork uow, ISAPICashPaymentEventTemplate aggregate)
        {
            // Lines pass through OrderList before the base insert, so whatever order it assigns is
            // saved with them.
            RepositoryBase.OrderList(aggregate.Lines.Cast<IOrderedItem>());
            base.Insert(uow, aggregate);
        }

        public override void Update(IUnitOfWork uow, ISAPICashPaymentEventTemplate aggregate)
        {
            RepositoryBase.OrderList(aggregate.Lines.Cast<IOrderedItem>());
            base.Update(uow, aggregate);
        }

        #region ICashPaymentEventTemplateRepository

        public ISAPICashPaymentEventLineTemplate GetNewLine()
        {
            return _factory.GetNewLine();
        }

        public ISAPICashPaymentEventFinanceChargeLineTemplate GetNewFinanceChargeLine()
        {
            return _factory.GetNewFinanceChargeLine();
        }

        public ISAPICashPaymentEventTemplate GetNewItem(ISAPICashPaymentEvent cashPaymentEvent)
        {
            return _factory.GetNewItem(cashPaymentEvent);
        }

        /// <summary>
        /// Only the factory's in-memory copy from the event onto the template happens here; no
        /// table is written by this method.
        /// </summary>
        public void Save2Template(IUnitOfWork ds, ISAPICashPaymentEvent source, ISAPICashPaymentEventTemplate template)
        {
            _factory.Save2Template(source, template);
        }

        public IEnumerable<ISAPICashPaymentEventTemplate> GetItems(IUnitOfWork ds, IExecutableQuery<ISAPICashPaymentEventTemplate> query)
        {
            // GetAllItems supplies the full set of templates and the query filters it.
            return query.DoQuery(GetAllItems(ds));
        }

        public override ISAPICashPaymentEventTemplate GetDuplicateItem(ISAPICashPaymentEventTemplate other)
        {
            ISAPICashPaymentEventTemplate aggregateCopy = base.GetDuplicateItem(other);

            foreach (ICashPaymentEventLineTemplateBase lineTempl in other.Lines)
            {
                // A finance charge line is rebuilt as a finance charge line so the copy keeps its
                // subtype; any other line becomes a plain line.
                ICashPaymentEventLineTemplateBase lineCopy = lineTempl is ISAPICashPaymentEventFinanceChargeLineTemplate
                    ? (ICashPaymentEventLineTemplateBase)GetNewFinanceChargeLine()
                    : GetNewLine();

                LinqEntityCopier.CopyValueTypes(lineCopy, lineTempl, false);//ignore keys

                // The fresh line is attached to the copy, so neither aggregate shares a line
                // object with the other.
                aggregateCopy.Lines.Add(lineCopy);
            }
            return aggregateCopy;
        }

        #endregion

        public IEnumerable<ISAPICashPaymentEventTemplate> GetCashPaymentTemplateByJobId(IUnitOfWork uow, int jobId)
        {
            // Returns each cash payment template with at least one line whose JobId equals jobId;
            // the query runs only when the result is enumerated.
            return
                uow.GetTable<BusinessEventTemplate>().OfType<CashPaymentEventTemplate>()
                    .Where(s => s.BusinessEventLineTemplate.Any(l => l.JobId == jobId));
        }
        public int GetItemCount(IUnitOfWork uow, IExecutableQuery<ISAPICashPaymentEventTemplate> query)
        {
            var table = uow.GetTable<BusinessEventTemplate>().OfType<CashPaymentEventTemplate>();
            return query.DoQueryCount(table);
        }

        public bool HasAnyItems(IUnitOfWork uow, IExecutableQuery<ISAPICashPaymentEventTemplate> query)
        {
            var table = uow.GetTable<BusinessEventTemplate>().OfType<CashPaymentEventTemplate>();
            return query.DoQueryAny(table);
        }

        void ICombineAccounts.CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
        {
            // Header references move in one set update, e.g. secondary 7 and primary 3 turn every
            // AccountId of 7 into 3; line-level account references are then moved by
            // AccountCombiner.
            unitOfWork.UpdateSet<BusinessEventTemplate, CashPaymentEventTemplate>(x => x.AccountId == accountPair.SecondaryAccountId, new ColumnAssignment<CashPaymentEventTemplate, int?>(_x => _x.AccountId, accountPair.PrimaryAccountId, unitOfWork.Connection));
            AccountCombiner.CombineAccountsForEventTemplateLines<CashPaymentEventLineTemplateBase>(unitOfWork, accountPair);
        }

        void ICombineCards.CombineCards(IUnitOfWork unitOfWork, ICardPair cardPair)
        {
            // Card references are rewritten on template headers only.
            unitOfWork.UpdateSet<BusinessEventTemplate, CashPaymentEventTemplate>(_x => _x.CardId == cardPair.SecondaryCardId, new ColumnAssignment<CashPaymentEventTemplate, int?>(_x => _x.CardId, cardPair.PrimaryCardId, unitOfWork.Connection));
        }

        public void CombineTaxCodes(IUnitOfWork unitOfWork, ITaxCodePair taxCodePair)
        {
            // Tax codes are rewritten on cash payment line rows, not on the template headers.
            unitOfWork.UpdateSet<BusinessEventLineTemplate, CashPaymentEventLineTemplate>(_x => _x.TaxCodeId == taxCodePair.SecondaryTaxCodeId, new ColumnAssignment<CashPaymentEventLineTemplate, int?>(_x => _x.TaxCodeId, taxCodePair.PrimaryTaxCodeId, unitOfWork.Connection));
        }
    }
}
