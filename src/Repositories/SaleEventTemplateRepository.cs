/*
 * Sale event templates and their lines are created, queried, duplicated and merged here. New
 * templates and lines come from a factory obtained through the base class in the constructor.
 * GetDuplicateItem copies a template and then rebuilds its lines, using GetLineType to pick a
 * fresh line of the same kind for each source line. Queries read the shared BusinessEventTemplate
 * table filtered to sale templates. The combine members rewrite card, account and tax code
 * references from a secondary id to a primary id through UpdateSet calls and a combiner helper.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.Aspects;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.API.Utilities.Combine;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;
using dc = VALNEVIK.Huxley.DataAccessLayer.Data;
using ApiEntities = VALNEVIK.Huxley.API.Entities;


namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    /// <summary>
    /// Repository methods for the SaleEventTemplate class.
    /// </summary>
    public class SaleEventTemplateRepository :
        BusinessEventTemplateRepository<ISAPISaleEventTemplate, ISAPISaleEventLineTemplateBase>,
        ISaleEventTemplateRepository,
        ICombineAccounts, ICombineCards, ICombineTaxCodes
    {
        /// <summary>
        /// Set once in the constructor and used by every GetNew method and by Save2Template.
        /// </summary>
        private readonly ISaleEventTemplateFactory _factory;


        public SaleEventTemplateRepository(IProductProfile profile)
            : base(profile)
        {
            // The explicit cast throws InvalidCastException when the base class supplies a factory
            // that is not an ISaleEventTemplateFactory, so a wrong factory fails at construction
            // instead of at first use.
            _factory = (ISaleEventTemplateFactory)GetFactory();
        }


        #region Methods

        public ISAPISaleEventLineTemplate GetNewLine()
        {
            return _factory.GetNewLine();
        }


        public ISAPISaleEventTimeBillingLineTemplate GetNewTimeBillingLine()
        {
            return _factory.GetNewTimeBillingLine();
        }


        public ISAPISaleEventSubTotalLineTemplate GetNewSubTotalLine()
        {
            return _factory.GetNewSubTotalLine();
        }


        public ISAPISaleEventItemLineTemplate GetNewItemLine()
        {
            return _factory.GetNewItemLine();
        }


        public ISAPISaleEventHeaderLineTemplate GetNewHeaderLine()
        {
            return _factory.GetNewHeaderLine();
        }


        public ISAPISaleEventFreightLineTemplate GetNewFreightLine()
        {
            return _factory.GetNewFreightLine();
        }


        public ISAPISaleEventTemplate GetNewItem(ISAPISaleEvent saleEvent)
        {
            return _factory.GetNewItem(saleEvent);
        }


        /// <summary>
        /// Only the factory call runs here, writing saleEvent's data into template; the unit of
        /// work is not touched, so anything that must be stored has to be saved by the caller.
        /// </summary>
        public void Save2Template(IUnitOfWork ds, ISAPISaleEvent saleEvent, ISAPISaleEventTemplate template)
        {
            _factory.Save2Template(saleEvent, template);
        }


        public ISAPISaleEventMiscellaneousLineTemplate GetNewMiscellaneousLine()
        {
            return _factory.GetNewMiscellaneousLine();
        }


        public ISAPISaleEventProfessionalLineTemplate GetNewProfessionalLine()
        {
            return _factory.GetNewProfessionalLine();
        }


        /// <summary>
        /// The query runs over whatever the base GetAllItems yields for this unit of work, so
        /// filtering and paging come from the query object rather than this method.
        /// </summary>
        public IEnumerable<ISAPISaleEventTemplate> GetItems(IUnitOfWork ds, IExecutableQuery<ISAPISaleEventTemplate> query)
        {
            return query.DoQuery(GetAllItems(ds));
        }


        /// <summary>
        /// The checks run in order and the first interface the line implements wins, so a line
        /// implementing several of these interfaces takes the earliest branch. Any line matching
        /// none of them falls through to a professional line. A null line does too, since `is` is
        /// false for null.
        /// </summary>
        private ApiEntities.ISaleEventLineTemplateBase GetLineType(ApiEntities.ISaleEventLineTemplateBase line)
        {
            ApiEntities.ISaleEventLineTemplateBase retVal;
            if (line is ApiEntities.ISaleEventLineTemplate)
            {
                retVal = GetNewLine();
            }
            else if (line is ApiEntities.ISaleEventItemLineTemplate)
            {
                retVal = GetNewItemLine();
            }
            else if (line is ApiEntities.ISaleEventFreightLineTemplate)
            {
                retVal = GetNewFreightLine();
            }
            else if (line is ApiEntities.ISaleEventSubTotalLineTemplate)
            {
                retVal = GetNewSubTotalLine();
            }
            else if (line is ApiEntities.ISaleEventHeaderLineTemplate)
            {
                retVal = GetNewHeaderLine();
            }
            else if (line is ApiEntities.ISaleEventTimeBillingLineTemplate)
            {
                retVal = GetNewTimeBillingLine();
            }
            else if (line is ApiEntities.ISaleEventMiscellaneousLineTemplate)
            {
                retVal = GetNewMiscellaneousLine();
            }
            else
            {
                retVal = GetNewProfessionalLine();
            }
            return retVal;
        }


        /// <summary>
        /// The base produces the new template first; the sale-specific parts (credit terms, the two
        /// flags and the lines) are then added onto it.
        /// </summary>
        public override ISAPISaleEventTemplate GetDuplicateItem(ISAPISaleEventTemplate other)
        {
            var newItem = base.GetDuplicateItem(other);

            var otherTemplate = (ISaleEventTemplate)other;
            // Credit terms are copied into the ITerm object the new template already holds rather
            // than being replaced by the source's object.
            InterfaceCopier.CopyReferenceAndValueType<ITerm>(
                ((ISaleEventTemplate)newItem).CreditTerms, (otherTemplate).CreditTerms);

            // A flag is copied only when the source's property bag holds its key, and a null value
            // becomes false. For example, a source with the surcharge key present but
            // CanApplySurcharge null gives the copy false. A source without the key leaves
            // whatever the base copy produced.
            if (((IBusinessEventTemplate)other).Properties.ContainsKey(EventPropertyKeys.CanApplySurcharge))
            {
                ((IBusinessEventTemplate)newItem).Properties[EventPropertyKeys.CanApplySurcharge] =
                    new PropertyObject(otherTemplate.CanApplySurcharge.GetValueOrDefault(false));
            }
            if (((IBusinessEventTemplate)other).Properties.ContainsKey(EventPropertyKeys.CanApplyBPay))
            {
                ((IBusinessEventTemplate)newItem).Properties[EventPropertyKeys.CanApplyBPay] =
                    new PropertyObject(otherTemplate.CanApplyBPay.GetValueOrDefault(false));
            }

            // Each source line gets a new line of the same kind from GetLineType, so the copy's
            // lines are new objects rather than references to the source's lines.
            foreach (ApiEntities.ISaleEventLineTemplateBase line in ((ISaleEventTemplate)other).Lines)
            {
                ApiEntities.ISaleEventLineTemplateBase newLine = GetLineType(line);
                // Copy across the value type properties of the line.
                LinqEntityCopier.CopyValueTypes(newLine, line);
                ((ISaleEventTemplate)newItem).Lines.Add(newLine);
            }
            return newItem;
        }


        public int GetItemCount(IUnitOfWork uow, IExecutableQuery<ISAPISaleEventTemplate> query)
        {
            // Sale templates share the BusinessEventTemplate table with other template kinds;
            // OfType keeps only sale rows before the caller's query counts them.
            var workQuery = uow.GetTable<BusinessEventTemplate>().OfType<SaleEventTemplate>();
            return query.DoQueryCount(workQuery);
        }


        public bool HasAnyItems(IUnitOfWork uow, IExecutableQuery<ISAPISaleEventTemplate> query)
        {
            // Same filtering as GetItemCount, so the answer matches whether the count would be
            // above zero.
            var workQuery = uow.GetTable<BusinessEventTemplate>().OfType<SaleEventTemplate>();
            return query.DoQueryAny(workQuery);
        }


        /// <summary>
        /// Retrieves all the templates that contain a line with the specified jobId.
        /// </summary>
        /// <param name="uow">The uow.</param>
        /// <param name="jobId">The job id.</param>
        /// <returns></returns>
        public IEnumerable<ISAPISaleEventTemplate> GetEventTemplatesByJobId(IUnitOfWork uow, int jobId)
        {
            // Nothing is materialised here. The query runs only when the result is enumerated, so
            // the unit of work must still be usable at that point. A template qualifies when at
            // least one of its financial lines has the job id.
            return uow.GetTable<BusinessEventTemplate>().
                        OfType<SaleEventTemplate>().
                        Where(s => s.BusinessEventLineTemplate.OfType<SaleEventFinancialLineTemplate>().
                        Any(l => l.JobId == jobId));
        }

        /// <summary>
        /// Casting RecordID to int? lets the nullable ActivityId join against it; a line whose
        /// ActivityId is null matches no activity and is left out. ToList runs the query while the
        /// unit of work is open.
        /// </summary>
        public IEnumerable<VALNEVIK.Huxley.Services.API.Entities.ISAPISaleLineProjection> GetSaleEventLines(IUnitOfWork uow, int saleEventId)
        {
            // The id is the template's. Only time billing lines are returned, and the inner join
            // drops a line whose ActivityId matches no activity.
            return (from line in uow.GetTable<BusinessEventLineTemplate>().OfType<SaleEventTimeBillingLineTemplate>()
                    join act in uow.GetTable<Activity>() on line.ActivityId equals (int?)act.RecordID
                    where line.BusinessEventTemplateId == saleEventId
                    select new SaleLineProjection { Activity = act }).ToList();
        }


        #endregion


        #region ICombineAccounts Members

        /// <summary>
        /// Combines all the accounts from one id to another.
        /// </summary>
        /// <param name="unitOfWork"></param>
        /// <param name="accountPair"></param>
        void ICombineAccounts.CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
        {
            // The combiner is given SaleEventLineTemplateBase, so the merge acts on sale template
            // lines rather than on template headers.
            AccountCombiner.CombineAccountsForEventTemplateLines<SaleEventLineTemplateBase>(unitOfWork, accountPair);
        }

        #endregion


        #region ICombineCards Members

        void ICombineCards.CombineCards(IUnitOfWork unitOfWork, Huxley.API.Entities.ICardPair cardPair)
        {
            // Templates whose card is the secondary card are moved to the primary. For example,
            // with secondary 7 and primary 3, CardId 7 becomes 3.
            var us = unitOfWork.UpdateSet<BusinessEventTemplate, SaleEventTemplate>(
                x => x.CardId == cardPair.SecondaryCardId, new ColumnAssignment<SaleEventTemplate, int?>(_x => _x.CardId, cardPair.PrimaryCardId, unitOfWork.Connection));
            // A separate update covers the sales person column, because the same card id can
            // appear there independently of CardId. A template with SalesPersonId 7 also ends with
            // 3.
            us = unitOfWork.UpdateSet<BusinessEventTemplate, SaleEventTemplate>(
                x => x.SalesPersonId == cardPair.SecondaryCardId, new ColumnAssignment<SaleEventTemplate, int?>(_x => _x.SalesPersonId, cardPair.PrimaryCardId, unitOfWork.Connection));
        }

        #endregion


        #region Aspect Methods

        /// <summary>
        /// Aspecting Method for combining the tax codes.
        /// </summary>
        /// <param name="unitOfWork"></param>
        /// <param name="taxCodePair"></param>
        public void CombineTaxCodes(IUnitOfWork unitOfWork, ITaxCodePair taxCodePair)
        {
            // All lines stored as SaleEventFinancialLineTemplate are matched here, which covers
            // every line kind that carries a tax code.
            var us = unitOfWork.UpdateSet<BusinessEventLineTemplate, SaleEventFinancialLineTemplate>(
                x => x.TaxCodeId == taxCodePair.SecondaryTaxCodeId, new ColumnAssignment<SaleEventFinancialLineTemplate, int?>(_x => _x.TaxCodeId, taxCodePair.PrimaryTaxCodeId, unitOfWork.Connection));
        }

        #endregion
    }
}
