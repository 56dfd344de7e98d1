/*
 * Stores and queries transfer money event templates, and leaves creation and event-to-template
 * copying to a factory fetched once at construction. The counting and existence methods apply a
 * caller-supplied executable query to the raw template table, while listing applies it to all
 * items. When two accounts are combined, template headers and their lines that point at the
 * secondary account are moved to the primary one.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.API.Utilities.Combine;
using VALNEVIK.Huxley.BusinessLayer.Aspects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class TransferMoneyTemplateRepository : BusinessEventTemplateRepository<ISAPITransferMoneyEventTemplate, ISAPITransferMoneyEventLineTemplate>, ITransferMoneyTemplateRepository, ICombineAccounts
    {
        #region Member fields

        private readonly ITransferMoneyTemplateFactory _factory;

        #endregion

        #region Construction

        protected TransferMoneyTemplateRepository(IProductProfile profile) : base(profile)
        {
            // Cast once here and reused by GetNewItem and CopyEventToTemplate.
            _factory = (ITransferMoneyTemplateFactory) GetFactory();
        }

        #endregion

        #region Public Methods

        public ISAPITransferMoneyEventTemplate GetNewItem(ISAPITransferMoneyEvent transferMoneyEvent)
        {
            return _factory.GetNewItem(transferMoneyEvent);
        }

        public int GetItemCount(IUnitOfWork uow, IExecutableQuery<ISAPITransferMoneyEventTemplate> query)
        {
            var table = uow.GetTable<TransferMoneyEventTemplate>();
            // Both the count and the existence check hand the raw table to the query object, which
            // decides how to filter it.
            return query.DoQueryCount(table);
        }

        public bool HasAnyItems(IUnitOfWork uow, IExecutableQuery<ISAPITransferMoneyEventTemplate> query)
        {
            var table = uow.GetTable<TransferMoneyEventTemplate>();
            return query.DoQueryAny(table);
        }

        public void CopyEventToTemplate(ISAPITransferMoneyEvent transferMoneyEvent, ISAPITransferMoneyEventTemplate transferMoneyTemplate)
        {
            _factory.CopyEventToTemplate(transferMoneyEvent, transferMoneyTemplate);
        }

        public IEnumerable<ISAPITransferMoneyEventTemplate> GetItems(IUnitOfWork ds, IExecutableQuery<ISAPITransferMoneyEventTemplate> query)
        {
            // Unlike the count and existence checks, listing filters the base class's full item
            // set rather than the raw table.
            return query.DoQuery(GetAllItems(ds));
        }

        #endregion


        public void CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
        {
            // Sets AccountId to the primary account on every transfer money template whose
            // AccountId equals the secondary one, as a single set update rather than entity by
            // entity.
            unitOfWork.UpdateSet<BusinessEventTemplate, TransferMoneyEventTemplate>(_x => _x.AccountId == accountPair.SecondaryAccountId,
                new ColumnAssignment<TransferMoneyEventTemplate, int?>(_x => _x.AccountId, accountPair.PrimaryAccountId, unitOfWork.Connection));

            // Line templates are handled separately, by the shared combiner over the cash payment
            // line template type.
            AccountCombiner.CombineAccountsForEventTemplateLines<CashPaymentEventLineTemplateBase>(unitOfWork, accountPair);
        }
    }
}
