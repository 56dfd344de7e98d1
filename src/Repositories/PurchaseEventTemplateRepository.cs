/*
 * Stores, queries and duplicates purchase event templates, and creates new templates and their
 * lines through a factory obtained from the base repository. Duplicating a template takes the base
 * copy, then copies its credit terms and rebuilds each line as a fresh line of the same kind with
 * the original's value fields. Count and existence queries read the purchase subset of the shared
 * business event template table. The combine members repoint cards and tax codes on stored
 * templates from a secondary id to a primary id.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Aspects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.BusinessLayer.API.Utilities.Combine;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    /// <summary>
    /// Specialises the generic event template repository for purchase templates and their line
    /// kinds, and takes part in account, card and tax code merging.
    /// </summary>
    public class PurchaseEventTemplateRepository : BusinessEventTemplateRepository<ISAPIPurchaseEventTemplate, ISAPIPurchaseEventLineTemplateBase>,
        IPurchaseEventTemplateRepository,
        ICombineAccounts,
        ICombineCards,
        ICombineTaxCodes
    {
        /// <summary>
        /// Set once in the constructor; every GetNew method and Save2Template go through it.
        /// </summary>
        private readonly IPurchaseEventTemplateFactory _factory;

        public PurchaseEventTemplateRepository(IProductProfile profile)
            : base(profile)
        {
            // The explicit cast throws if the base factory does not implement the purchase factory
            // interface, so a wrong profile fails at construction.
            _factory = (IPurchaseEventTemplateFactory) GetFactory();
        }

        public override ISAPIPurchaseEventTemplate GetDuplicateItem(ISAPIPurchaseEventTemplate other)
        {
            // The base copy supplies the new template that credit terms and lines are added to
            // below.
            var newItem = base.GetDuplicateItem(other);
            //copy the credit terms using a utility which will handle value and ref types
            InterfaceCopier.CopyReferenceAndValueType<ITerm>( newItem.CreditTerms, other.CreditTerms );
            //we create a new line of the same type then copy the value types from original using linq copier
            foreach ( var line in other.Lines )
            {
                var newLine = GetLineType(line);
                LinqEntityCopier.CopyValueTypes(newLine, line, false);
                newItem.Lines.Add( newLine );
            }
            return newItem;
        }

        public IEnumerable<ISAPIPurchaseEventTemplate> GetItems(IUnitOfWork ds, IExecutableQuery<ISAPIPurchaseEventTemplate> query)
        {
            // Runs the query over the base repository's full item set rather than over the raw
            // table used by the count and existence methods.
            return query.DoQuery(GetAllItems(ds));
        }

        public int GetItemCount(IUnitOfWork uow, IExecutableQuery<ISAPIPurchaseEventTemplate> query)
        {
            // Reads the shared template table and keeps only purchase templates, so other event
            // kinds in the same table are never counted.
            var items = uow.GetTable<BusinessEventTemplate>(false).OfType<PurchaseEventTemplate>();
            return query.DoQueryCount( items );
        }
        public bool HasAnyItems (IUnitOfWork uow, IExecutableQuery<ISAPIPurchaseEventTemplate> query)
        {
            var items = uow.GetTable<BusinessEventTemplate>(false).OfType<PurchaseEventTemplate>();
            return query.DoQueryAny( items );
        }

        public IEnumerable<ISAPIPurchaseEventTemplate> GetPurchaseTemplatesByJobId(IUnitOfWork uow, int jobId)
        {
            // Matches templates with at least one financial line on the job; a template with no
            // financial lines never matches. The query is returned unexecuted and runs when
            // enumerated, so the unit of work must still be usable then.
            var items = uow.GetTable<BusinessEventTemplate>(false).OfType<PurchaseEventTemplate>().Where(s => s.BusinessEventLineTemplate.OfType<PurchaseEventFinancialLineTemplate>().Any(l => l.JobId == jobId));
            return items;
        }

        public void Save2Template(IUnitOfWork ds, ISAPIPurchaseEvent purchaseEvent, ISAPIPurchaseEventTemplate template)
        {
            _factory.Save2Template(purchaseEvent, template);
        }

        private IPurchaseEventLineTemplateBase GetLineType( IPurchaseEventLineTemplateBase line )
        {
            IPurchaseEventLineTemplateBase newLine;
            // A line matching more than one of these interfaces gets the first matching kind in
            // this order.
            if (line is IPurchaseEventLineTemplate)
                newLine = GetNewLine();
            else if (line is IPurchaseEventItemLineTemplate)
                newLine = GetNewItemLine();
            else if (line is IPurchaseEventFreightLineTemplate)
                newLine = GetNewFreightLine();
            else if (line is IPurchaseEventMiscellaneousLineTemplate)
                newLine = GetNewMiscellaneousLine();
            else if (line is IPurchaseEventProfessionalLineTemplate)
                newLine = GetNewProfessionalLine();
            else if (line is IPurchaseEventSubTotalLineTemplate)
                newLine = GetNewSubTotalLine();                
            else
                newLine = GetNewHeaderLine();   //so anything else is a header line
            return newLine;
        }

        public ISAPIPurchaseEventTemplate GetNewItem(ISAPIPurchaseEvent actualEvent)
        {
            return _factory.GetNewItem(actualEvent);
        }

        public ISAPIPurchaseEventLineTemplate GetNewLine()
        {
            return _factory.GetNewLine();
        }

        public ISAPIPurchaseEventItemLineTemplate GetNewItemLine()
        {
            return _factory.GetNewItemLine();
        }

        public ISAPIPurchaseEventFreightLineTemplate GetNewFreightLine()
        {
            return _factory.GetNewFreightLine();
        }

        public ISAPIPurchaseEventMiscellaneousLineTemplate GetNewMiscellaneousLine()
        {
            return _factory.GetNewMiscellaneousLine();
        }

        public ISAPIPurchaseEventProfessionalLineTemplate GetNewProfessionalLine()
        {
            return _factory.GetNewProfessionalLine();
        }

        public ISAPIPurchaseEventHeaderLineTemplate GetNewHeaderLine()
        {
            return _factory.GetNewHeaderLine();
        }

        public ISAPIPurchaseEventSubTotalLineTemplate GetNewSubTotalLine()
        {
            return _factory.GetNewSubTotalLine();
        }

        /// <summary>
        /// Explicit interface members like this one are reachable only through a reference typed as
        /// that interface.
        /// </summary>
        void ICombineAccounts.CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
        {
            // Applies the account merge to the lines of purchase event templates.
            AccountCombiner.CombineAccountsForEventTemplateLines<PurchaseEventLineTemplateBase>(unitOfWork, accountPair);
        }

        void ICombineCards.CombineCards(IUnitOfWork unitOfWork, ICardPair cardPair)
        {
            // Every stored purchase template whose card id equals the secondary id gets the
            // primary id; with secondary 7 and primary 3, templates on card 7 move to card 3 and
            // other templates are unchanged.
            unitOfWork.UpdateSet<BusinessEventTemplate, PurchaseEventTemplate>(
                x => x.CardId == cardPair.SecondaryCardId,
                new ColumnAssignment<PurchaseEventTemplate, int?>(_x => _x.CardId, cardPair.PrimaryCardId, unitOfWork.Connection));
        }

        /// <summary>
        /// Public, unlike the other two combine members, so it can also be called directly on the
        /// repository.
        /// </summary>
        public void CombineTaxCodes(IUnitOfWork unitOfWork, ITaxCodePair taxCodePair)
        {
            // Repoints every financial line kind; the other purchase line kinds carry no tax code.
            unitOfWork.UpdateSet<BusinessEventLineTemplate, PurchaseEventFinancialLineTemplate>(
                _x => _x.TaxCodeId == taxCodePair.SecondaryTaxCodeId,
                new ColumnAssignment<PurchaseEventFinancialLineTemplate, int?>(_x => _x.TaxCodeId, taxCodePair.PrimaryTaxCodeId, unitOfWork.Connection));
        }
    }
}
