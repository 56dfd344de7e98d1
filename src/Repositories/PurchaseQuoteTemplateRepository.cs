/*
 * Loads, counts, duplicates and bulk-updates purchase quote templates and their lines, working
 * through a unit of work that is cast to IDataContext. New templates and lines all come from one
 * factory, fetched in the constructor. GetDuplicateItem reuses those line creators through
 * GetLineType, so each copied line is a fresh object of the matching kind. Reads either run a
 * caller-supplied executable query over the template table or filter that table by job id. The
 * combine operations rewrite account, card or tax code ids in the database, replacing a secondary
 * id with a primary one.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Aspects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class PurchaseQuoteTemplateRepository : Repository<ISAPIPurchaseQuoteTemplate>, IPurchaseQuoteTemplateRepository, ICombineAccounts, ICombineCards, ICombineTaxCodes
    {
        /// <summary>
        /// Set once in the constructor, and every creation and save call below delegates to it.
        /// </summary>
        private readonly IPurchaseQuoteTemplateFactory _factory;

        #region Constructor

        internal PurchaseQuoteTemplateRepository(Huxley.API.Configuration.IProductProfile profile)
            : base(profile)
        {
            // The cast throws at construction if GetFactory returns anything that is not an
            // IPurchaseQuoteTemplateFactory.
            this._factory = (IPurchaseQuoteTemplateFactory)this.GetFactory();
        }

        #endregion

        #region Public methods

        public ISAPIPurchaseQuoteTemplate GetNewItem(ISAPIPurchaseQuote purchaseQuote)
        {
            return _factory.GetNewItem(purchaseQuote);
        }

        public ISAPIPurchaseQuoteLineTemplate GetNewLine()
        {
            return _factory.GetNewLine();
        }

        public ISAPIPurchaseQuoteFinancialLineTemplate GetNewFinancialLine()
        {
            return _factory.GetNewFinancialLine();
        }

        public ISAPIPurchaseQuoteFreightLineTemplate GetNewFreightLine()
        {
            return _factory.GetNewFreightLine();
        }

        public ISAPIPurchaseQuoteMiscellaneousLineTemplate GetNewMiscellaneousLine()
        {
            return _factory.GetNewMiscellaneousLine();
        }

        public ISAPIPurchaseQuoteProfessionalLineTemplate GetNewProfessionalLine()
        {
            return _factory.GetNewProfessionalLine();
        }

        public ISAPIPurchaseQuoteHeaderLineTemplate GetNewHeaderLine()
        {
            return _factory.GetNewHeaderLine();
        }

        public ISAPIPurchaseQuoteItemLineTemplate GetNewItemLine()
        {
            return _factory.GetNewItemLine();
        }

        public ISAPIPurchaseQuoteSubTotalLineTemplate GetNewSubTotalLine()
        {
            return _factory.GetNewSubTotalLine();
        }

        /// <summary>
        /// Applies the caller's query to the full item set from GetAllItems for this unit of work.
        /// </summary>
        public IEnumerable<ISAPIPurchaseQuoteTemplate> GetItems(IUnitOfWork ds, IExecutableQuery<ISAPIPurchaseQuoteTemplate> query)
        {
            return query.DoQuery(this.GetAllItems(ds));
        }

        /// <summary>
        /// The base duplicate is extended with credit terms and lines.
        /// </summary>
        public override ISAPIPurchaseQuoteTemplate GetDuplicateItem(ISAPIPurchaseQuoteTemplate other)
        {
            var entity = base.GetDuplicateItem(other);

            // Copies credit terms from the source onto the new entity's own credit terms object,
            // so the two templates do not share that object.
            InterfaceCopier.CopyReferenceAndValueType(((IPurchaseQuoteTemplate)entity).CreditTerms, ((IPurchaseQuoteTemplate)other).CreditTerms);

            // Each source line is rebuilt as a new object rather than moved, so the source
            // template keeps its lines.
            foreach (var otherLine in ((IPurchaseQuoteTemplate)other).Lines)
            {

                // Picks a new empty line of the same kind, then copies only value-type members
                // into it.
                var newLine = GetLineType(otherLine);

                //copy values + works with complex values
                LinqEntityCopier.CopyValueTypes(newLine, otherLine, false);

                ((IPurchaseQuoteTemplate)entity).Lines.Add(newLine);
            }

            return entity;
        }

        /// <summary>
        /// Counts through the query's DoQueryCount over the template table, so the unit of work
        /// must be an IDataContext or the cast throws.
        /// </summary>
        public int GetItemCount(IUnitOfWork uow, IExecutableQuery<ISAPIPurchaseQuoteTemplate> query)
        {
            var data = ((IDataContext)uow).GetTable<PurchaseQuoteTemplate>(false);

            return query.DoQueryCount(data);
        }

        /// <summary>
        /// Same table access as GetItemCount, but asks the query only whether any row matches.
        /// </summary>
        public bool HasAnyItems(IUnitOfWork uow, IExecutableQuery<ISAPIPurchaseQuoteTemplate> query)
        {
            var data = ((IDataContext)uow).GetTable<PurchaseQuoteTemplate>(false);

            return query.DoQueryAny(data);
        }

        /// <summary>
        /// Returns templates having at least one financial line for the job. For example, a
        /// template with financial lines for jobs 3 and 5 is returned once when jobId is 5.
        /// </summary>
        public IEnumerable<ISAPIPurchaseQuoteTemplate> GetQuoteTemplatesByJobId(IUnitOfWork uow, int jobId)
        {
            // The result is a deferred query, so it runs only when enumerated and needs the unit
            // of work to still be usable then.
            var lines = ((IQueryable<PurchaseQuoteTemplate>)((IDataContext)uow).GetTable<PurchaseQuoteTemplate>(false)).Where(s => s.PurchaseQuoteLineTemplate.OfType<PurchaseQuoteFinancialLineTemplate>().Any(l => l.JobId == jobId));
            return lines;
        }

        /// <summary>
        /// Copying from the quote into the template is done by the factory, and the unit of work is
        /// not passed to it.
        /// </summary>
        public void Save2Template(IUnitOfWork ds, ISAPIPurchaseQuote purchaseQuote, ISAPIPurchaseQuoteTemplate template)
        {
            _factory.Save2Template(purchaseQuote, template);
        }

        #endregion

        /// <summary>
        /// Tests run in order and the first match wins, so a line implementing several of these
        /// interfaces gets the earliest matching kind. A line matching none of them gets a header
        /// line.
        /// </summary>
        private IPurchaseQuoteLineTemplateBase GetLineType(IPurchaseQuoteLineTemplateBase line)
        {
            //http://stackoverflow.com/questions/10983252/switch-based-on-object-type-in-entity-framework-4
            //http://stackoverflow.com/questions/3080456/switch-on-type-c-sharp
            //http://stackoverflow.com/questions/10893514/moving-from-if-else-statements-to-switch-how-to-approach-alternatives-to-type

            IPurchaseQuoteLineTemplateBase newLine;

            if (line is IPurchaseQuoteLineTemplate)
                newLine = this.GetNewLine();

            else if (line is IPurchaseQuoteItemLineTemplate)
                newLine = this.GetNewItemLine();

            //financial line makes no sense

            else if (line is IPurchaseQuoteFreightLineTemplate)
                newLine = this.GetNewFreightLine();

            else if (line is IPurchaseQuoteMiscellaneousLineTemplate)
                newLine = this.GetNewMiscellaneousLine();

            else if (line is IPurchaseQuoteProfessionalLineTemplate)
                newLine = this.GetNewProfessionalLine();

            else if (line is IPurchaseQuoteSubTotalLineTemplate)
                newLine = this.GetNewSubTotalLine();

            else //default is an header
                newLine = this.GetNewHeaderLine();

            return newLine;
        }

        #region Fast Operations

        /// <summary>
        /// Runs one set-based update instead of loading entities. It touches only financial lines:
        /// those whose AccountId equals the secondary id are given the primary id. For example,
        /// with secondary 12 and primary 7, every financial line on account 12 moves to 7, and
        /// other lines are left as they are.
        /// </summary>
        void ICombineAccounts.CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
        {
            //financial lines

#pragma warning disable MYOBSQL006 // SQL driven database operations should be done in stored procedures
            ((IDataContext)unitOfWork).UpdateSet<PurchaseQuoteLineTemplateBase, PurchaseQuoteFinancialLineTemplate>(_x => _x.AccountId == accountPair.SecondaryAccountId,
                                                                                        new ColumnAssignment<PurchaseQuoteFinancialLineTemplate, int?>(_x => _x.AccountId, accountPair.PrimaryAccountId, ((IDataContext)unitOfWork).Connection)
                                                                                        );
#pragma warning restore MYOBSQL006 // SQL driven database operations should be done in stored procedures
        }
        #endregion
        #region Fast Operations

        /// <summary>
        /// Updates the template rows themselves, not their lines. Every template whose CardId
        /// equals the secondary card id is set to the primary card id in one database statement, on
        /// the unit of work's connection.
        /// </summary>
        void ICombineCards.CombineCards(IUnitOfWork unitOfWork, ICardPair cardPair)
        {

#pragma warning disable MYOBSQL006 // SQL driven database operations should be done in stored procedures
            ((IDataContext)unitOfWork).UpdateSet<PurchaseQuoteTemplate, PurchaseQuoteTemplate>(_x => _x.CardId == cardPair.SecondaryCardId,
                                                                                        new ColumnAssignment<PurchaseQuoteTemplate, int?>(_x => _x.CardId, cardPair.PrimaryCardId, ((IDataContext)unitOfWork).Connection)
                                                                                        );
#pragma warning restore MYOBSQL006 // SQL driven database operations should be done in stored procedures
        }

        /// <summary>
        /// Tax codes are moved on every financial line kind. Lines whose tax code is not the
        /// secondary one are left unchanged.
        /// </summary>
        public void CombineTaxCodes(IUnitOfWork unitOfWork, ITaxCodePair taxCodePair)
        {

#pragma warning disable MYOBSQL006 // SQL driven database operations should be done in stored procedures
            ((IDataContext)unitOfWork).UpdateSet<PurchaseQuoteLineTemplateBase, PurchaseQuoteFinancialLineTemplate>(_x => _x.TaxCodeId == taxCodePair.SecondaryTaxCodeId,
                                                                                        new ColumnAssignment<PurchaseQuoteFinancialLineTemplate, int?>(_x => _x.TaxCodeId, taxCodePair.PrimaryTaxCodeId, ((IDataContext)unitOfWork).Connection)
                                                                                        );
#pragma warning restore MYOBSQL006 // SQL driven database operations should be done in stored procedures
        }
        #endregion
    }
}
