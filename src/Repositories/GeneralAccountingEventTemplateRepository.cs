using System.Collections.Generic;
using System.Linq;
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
using Configuration = VALNEVIK.Huxley.API.Configuration;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class GeneralAccountingEventTemplateRepository : BusinessEventTemplateRepository<ISAPIGeneralAccountingEventTemplate, ISAPIGeneralAccountingEventLineTemplate>, IGeneralAccountingEventTemplateRepository, ICombineAccounts, ICombineTaxCodes
    {
        private readonly IGeneralAccountingEventTemplateFactory _factory;

        /// <summary>
        /// Default constructor which setups up the product definition, the data context takes it's security definition and connection strings from this definition.
        /// </summary>
        /// <param name="profile">The product profile containing the definitions.</param>
        public GeneralAccountingEventTemplateRepository(Configuration.IProductProfile profile)
            : base(profile) 
        {
            _factory = (IGeneralAccountingEventTemplateFactory)GetFactory();
        }


        /// <summary>
        /// Inserts an item based on the data in the aggregate.
        /// </summary>
        /// <param name="uow">The store creating the item.</param>
        /// <param name="aggregate">The aggregate with the information.</param>
        public override void Insert(IUnitOfWork uow, ISAPIGeneralAccountingEventTemplate aggregate)
        {
            // Template lines are ordered before saving, in the same way as journal lines, so the
            // stored sequence matches the current list.
            OrderList(aggregate.Lines.Cast<IOrderedItem>());

            base.Insert(uow, aggregate);
        }

        /// <summary>
        /// Updates an item based on the data in the aggregate.
        /// </summary>
        /// <param name="uow">The store creating the item.</param>
        /// <param name="aggregate">The aggregate with the information.</param>
        public override void Update(IUnitOfWork uow, ISAPIGeneralAccountingEventTemplate aggregate)
        {
            // The lines are ordered again on update so that any lines added or moved since the
            // last save are stored in sequence.
            OrderList(aggregate.Lines.Cast<IOrderedItem>());

            base.Update(uow, aggregate);
        }

        /// <summary>
        /// Preps a new line for a general accounting event template.
        /// </summary>
        /// <returns>The new line of the general accounting event template line type.</returns>
        public ISAPIGeneralAccountingEventLineTemplate GetNewLine()
        {
            return _factory.GetNewLine();
        }

        /// <summary>
        /// Builds a new template from an existing journal entry through the factory.
        /// </summary>
        public ISAPIGeneralAccountingEventTemplate GetNewItem(ISAPIGeneralAccountingEvent generalAccountingEvent)
        {
            return _factory.GetNewItem(generalAccountingEvent);
        }

        /// <summary>
        /// The ds parameter is not used. The copy from the entry into the template is done entirely
        /// by the factory, and nothing is persisted here.
        /// </summary>
        public void Save2Template(IUnitOfWork ds, ISAPIGeneralAccountingEvent source, ISAPIGeneralAccountingEventTemplate template)
        {
            _factory.Save2Template(source, template);
        }
        
        /// <summary>
        /// Builds a new copy of the passed in aggregate immediately assigning key information.
        /// </summary>
        /// <param name="other">The aggregate to duplicate.</param>
        /// <returns>The new instance.</returns>
        public override ISAPIGeneralAccountingEventTemplate GetDuplicateItem(ISAPIGeneralAccountingEventTemplate other)
        {
            // The base duplicate does not include the line templates, so each line is copied
            // separately below.
            var item = base.GetDuplicateItem(other);

            // line templates are not part of CreateNewInstance from XmlSerializer so we have to copy them manually
            foreach (var line in other.Lines)
            {
                // Each copy gets a fresh line from the factory, so no line instance is shared
                // between the source template and the duplicate.
                var newLine = GetNewLine();
                // Only value-type members are copied, so references to other entities stay as the
                // new line's defaults.
                LinqEntityCopier.CopyValueTypes(newLine, line, false);
                item.Lines.Add(newLine);
            }
            return item;
        }

        /// <summary>
        /// Returns the templates that have at least one line on the given job. The result is
        /// deferred, in the same way as the entry queries.
        /// </summary>
        public IEnumerable<ISAPIGeneralAccountingEventTemplate> GetGeneralAccountingTemplateByJobId(IUnitOfWork uow, int jobId)
        {
            return uow.GetTable<BusinessEventTemplate>()
                  .OfType<GeneralAccountingEventTemplate>()
                  .Where(s => s.BusinessEventLineTemplate.Any(l => l.JobId == jobId))
                ;
        }

        /// <summary>
        /// Retrieves a list of items from the passed in data store.
        /// </summary>
        /// <param name="uow">The store to query.</param>
        /// <param name="query">The query to execute.</param>
        /// <returns>An enumerable of items based on the specified query.</returns>
        public IEnumerable<ISAPIGeneralAccountingEventTemplate> GetItems(IUnitOfWork uow, IExecutableQuery<ISAPIGeneralAccountingEventTemplate> query)
        {
            var queryBase = uow.GetTable<BusinessEventTemplate>()
                .OfType<GeneralAccountingEventTemplate>()
                ;

            return query.DoQuery(queryBase);
        }
        
        /// <summary>
        /// Retrieves the number of available items.
        /// </summary>
        /// <param name="uow">The store querying the items.</param>
        /// <param name="query">The query to execute.</param>
        /// <returns>The requested count</returns>
        public int GetItemCount(IUnitOfWork uow, IExecutableQuery<ISAPIGeneralAccountingEventTemplate> query)
        {
            var queryBase = uow.GetTable<BusinessEventTemplate>()
                .OfType<GeneralAccountingEventTemplate>()
                ;

            return query.DoQueryCount(queryBase);
        }

        /// <summary>
        /// Retrieves a boolean flag indicating whether any items are present in the store.
        /// </summary>
        /// <param name="uow">The store to query.</param>
        /// <param name="query">The query to execute.</param>
        /// <returns>True if there are items, false otherwise.</returns>
        public bool HasAnyItems(IUnitOfWork uow, IExecutableQuery<ISAPIGeneralAccountingEventTemplate> query)
        {
            // The query is limited to general journal templates, so a template of another type in
            // the shared table never makes this return true.
            var queryBase = uow.GetTable<BusinessEventTemplate>()
                .OfType<GeneralAccountingEventTemplate>()
                ;

            return query.DoQueryAny(queryBase);
        }
        /// <summary>
        /// Repoints template lines from one account of the pair to the other.
        /// </summary>
        void ICombineAccounts.CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
        {
            AccountCombiner.CombineAccountsForEventTemplateLines<GeneralAccountingEventLineTemplate>(unitOfWork, accountPair);
        }

        public void CombineTaxCodes(IUnitOfWork unitOfWork, ITaxCodePair taxCodePair)
        {
            // Every template line whose tax code is the secondary code of the pair is reassigned
            // to the primary code in one set-based update. Lines whose TaxCodeId is null never
            // match. Only template lines are changed by this method.
            unitOfWork.UpdateSet<BusinessEventLineTemplate, GeneralAccountingEventLineTemplate>(_x => _x.TaxCodeId == taxCodePair.SecondaryTaxCodeId, new ColumnAssignment<GeneralAccountingEventLineTemplate, int?>(_x => _x.TaxCodeId, taxCodePair.PrimaryTaxCodeId, unitOfWork.Connection));
        }
    }
}
