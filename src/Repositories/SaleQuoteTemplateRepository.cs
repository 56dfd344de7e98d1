/*
 * Manages sale quote templates by building new templates and lines through a factory, reading and
 * counting stored templates from a unit of work, and copying templates. The factory is fetched
 * once in the constructor, and every GetNew method hands off to it. GetDuplicateItem uses
 * GetLineType to create a blank line of the same kind for each source line before copying values
 * across. The three Combine methods run set-based updates that repoint rows from a secondary
 * account, card or tax code to the primary one when two such records are merged.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Aspects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
	public class SaleQuoteTemplateRepository : Repository<ISAPISaleQuoteTemplate>, ISaleQuoteTemplateRepository, ICombineAccounts,
		ICombineCards, ICombineTaxCodes
	{
		/// <summary>
		/// Obtained once at construction; the cast throws InvalidCastException if GetFactory
		/// returns anything other than a sale quote template factory.
		/// </summary>
		private readonly ISaleQuoteTemplateFactory _factory;

		internal SaleQuoteTemplateRepository(IProductProfile profile) : base(profile)
		{
			this._factory = (ISaleQuoteTemplateFactory)this.GetFactory();
		}

		public ISAPISaleQuoteTemplate GetNewItem(ISAPISaleQuote saleQuoteEvent)
		{
			return this._factory.GetNewItem(saleQuoteEvent);
		}

		public ISAPISaleQuoteLineTemplate GetNewLine()
		{
			return this._factory.GetNewLine();
		}

		public ISAPISaleQuoteItemLineTemplate GetNewItemLine()
		{
			return this._factory.GetNewItemLine();
		}

		public ISAPISaleQuoteFinancialLineTemplate GetNewFinancialLine()
		{
			return this._factory.GetNewFinancialLine();
		}

		public ISAPISaleQuoteFreightLineTemplate GetNewFreightLine()
		{
			return this._factory.GetNewFreightLine();
		}

		public ISAPISaleQuoteHeaderLineTemplate GetNewHeaderLine()
		{
			return this._factory.GetNewHeaderLine();
		}

		public ISAPISaleQuoteSubTotalLineTemplate GetNewSubTotalLine()
		{
			return this._factory.GetNewSubTotalLine();
		}

		public ISAPISaleQuoteTimeBillingLineTemplate GetNewTimeBillingLine()
		{
			return this._factory.GetNewTimeBillingLine();
		}

		public ISAPISaleQuoteMiscellaneousLineTemplate GetNewMiscellaneousLine()
		{
			return this._factory.GetNewMiscellaneousLine();
		}

		public ISAPISaleQuoteProfessionalLineTemplate GetNewProfessionalLine()
		{
			return this._factory.GetNewProfessionalLine();
		}

		public IEnumerable<ISAPISaleQuoteTemplate> GetItems(IUnitOfWork ds,
			IExecutableQuery<ISAPISaleQuoteTemplate> query)
		{
			// The query is applied to the base repository's full item set, so filtering, ordering
			// and paging all come from the query object.
			return query.DoQuery(this.GetAllItems(ds));
		}

		public bool HasAnyItems(IUnitOfWork uow, IExecutableQuery<ISAPISaleQuoteTemplate> query)
		{
			IEFCoreDataSource<SaleQuoteTemplate> allItems = uow.GetTable<SaleQuoteTemplate>(false);
			return query.DoQueryAny(allItems);
		}

		public IEnumerable<ISAPISaleLineProjection> GetSaleQuoteLines(IUnitOfWork uow, int templateId)
		{
			// Only time-billing lines are read, and the inner join drops any line whose ActivityId
			// matches no activity; each projection carries just the joined Activity.
			return from line in uow.GetTable<SaleQuoteLineTemplateBase>().OfType<SaleQuoteTimeBillingLineTemplate>()
				join act in uow.GetTable<Activity>() on line.ActivityId equals act.RecordID
				where line.ParentSaleQuoteTemplateId == templateId
				select new SaleLineProjection()
				{
					Activity = act
				};
		}

		private ISaleQuoteLineTemplateBase GetLineType(ISaleQuoteLineTemplateBase line)
		{
			ISaleQuoteLineTemplateBase lineTemplate;
			// The first interface that matches in this order decides the new line's kind, so
			// changing the order changes which blank line a source line gets. Any line that
			// matches none of these interfaces becomes a professional line.
			if (line is ISaleQuoteLineTemplate)
				lineTemplate = this.GetNewLine();
			else if (line is ISaleQuoteItemLineTemplate)
				lineTemplate = this.GetNewItemLine();
			else if (line is ISaleQuoteFreightLineTemplate)
				lineTemplate = this.GetNewFreightLine();
			else if (line is ISaleQuoteSubTotalLineTemplate)
				lineTemplate = this.GetNewSubTotalLine();
			else if (line is ISaleQuoteHeaderLineTemplate)
				lineTemplate = this.GetNewHeaderLine();
			else if (line is ISaleQuoteTimeBillingLineTemplate)
				lineTemplate = this.GetNewTimeBillingLine();
			else if (line is ISaleQuoteMiscellaneousLineTemplate)
				lineTemplate = this.GetNewMiscellaneousLine();
			else
				lineTemplate = this.GetNewProfessionalLine();

			return lineTemplate;
		}

		public override ISAPISaleQuoteTemplate GetDuplicateItem(ISAPISaleQuoteTemplate other)
		{
			// The base copies the header, and then credit terms and lines are copied onto it by
			// hand.
			ISAPISaleQuoteTemplate saleTemplate = base.GetDuplicateItem(other);

			InterfaceCopier.CopyReferenceAndValueType(saleTemplate.CreditTerms, other.CreditTerms);

			foreach (ISaleQuoteLineTemplateBase line in other.Lines)
			{
				// A fresh line of the matching kind is created so that the copy does not share an
				// entity with the source template.
				ISaleQuoteLineTemplateBase lineTemplate = GetLineType(line);

				LinqEntityCopier.CopyValueTypes(lineTemplate, line, false);
				// Copied lines keep the same order as the source template's lines.
				saleTemplate.Lines.Add(lineTemplate);
			}

			return saleTemplate;
		}

		public int GetItemCount(IUnitOfWork uow, IExecutableQuery<ISAPISaleQuoteTemplate> query)
		{
			IEFCoreDataSource<SaleQuoteTemplate> allItems = uow.GetTable<SaleQuoteTemplate>(false);
			return query.DoQueryCount(allItems);
		}

		public IEnumerable<ISAPISaleQuoteTemplate> GetQuoteTemplatesByJobId(IUnitOfWork uow, int jobId)
		{
			// Selects templates that have at least one financial line for the job; a template with
			// several such lines is still returned once.
			return uow.GetTable<SaleQuoteTemplate>().Where(s => s.SaleQuoteLineTemplate.OfType<SaleQuoteFinancialLineTemplate>().Any(l => l.JobId == jobId));
		}

		public void Save2Template(IUnitOfWork ds, ISAPISaleQuote saleQuote, ISAPISaleQuoteTemplate template)
		{
			_factory.Save2Template(saleQuote,template);
		}

		void ICombineAccounts.CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
		{
			// Updates every financial-line row whose account is the secondary one in a single
			// statement, without loading the lines into memory.
			unitOfWork.UpdateSet<SaleQuoteLineTemplateBase, SaleQuoteFinancialLineTemplate>(_x =>
				_x.AccountId == accountPair.SecondaryAccountId, new ColumnAssignment<SaleQuoteFinancialLineTemplate, int?>(_x => _x.AccountId,
				accountPair.PrimaryAccountId, unitOfWork.Connection));
		}
		
		void ICombineCards.CombineCards(IUnitOfWork unitOfWork, ICardPair cardPair)
		{
			// A card can sit on a template as its card or as its salesperson, so both columns are
			// repointed separately.
			unitOfWork.UpdateSet<SaleQuoteTemplate, SaleQuoteTemplate>(
				_x => _x.CardId == cardPair.SecondaryCardId, new ColumnAssignment<SaleQuoteTemplate, int?>(
					_x => _x.CardId, cardPair.PrimaryCardId, unitOfWork.Connection));

			unitOfWork.UpdateSet<SaleQuoteTemplate, SaleQuoteTemplate>(_x =>
				_x.SalesPersonId == cardPair.SecondaryCardId, new ColumnAssignment<SaleQuoteTemplate, int?>(_x => _x.SalesPersonId,
				cardPair.PrimaryCardId, unitOfWork.Connection));
		}

		public void CombineTaxCodes(IUnitOfWork unitOfWork, ITaxCodePair taxCodePair)
		{
			// Every financial line kind using the secondary tax code is repointed to the primary one.
			unitOfWork.UpdateSet<SaleQuoteLineTemplateBase, SaleQuoteFinancialLineTemplate>(_x =>
				_x.TaxCodeId == taxCodePair.SecondaryTaxCodeId, new ColumnAssignment<SaleQuoteFinancialLineTemplate, int?>(_x =>
				_x.TaxCodeId, taxCodePair.PrimaryTaxCodeId, unitOfWork.Connection));
		}
	}
}
